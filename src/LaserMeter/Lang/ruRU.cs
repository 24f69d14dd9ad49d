/*
 * Russian text table under the code "ru-RU", filled in its constructor with the same keys as the
 * English table. A few entries sit in a different order, such as mFileAutolog and
 * mParamsAutosavePath, and this does not matter because GetText matches by exact name; order would
 * only count for a duplicated key, where the first one wins. The placeholder markers are the same
 * as in the English texts.
 */
using System.Windows.Forms;

namespace LaserMeter.Lang
{
    class ruRU : BaseLang
    {
        public ruRU() : base("ru-RU")
        {
            // Status texts for the device link, not tied to any control.
            AddItem("NoDevice", "измеритель не подключён");
            AddItem("Disconnected", "Отключено");
            // Cyrillic unit suffixes for microwatt, milliwatt, nanometre, second and watt, used in
            // the same places as the English "uW", "mW", "nm", "s" and "W".
            AddItem("Microwatt", "мкВт");
            AddItem("Milliwatt", "мВт");
            AddItem("Nanometer", "нм");
            AddItem("Second", "с");
            AddItem("Watt", "Вт");
            AddItem("fMain.Text", "Измеритель мощности лазерного излучения");
            AddItem("bStart.Text", "Пуск");
            AddItem("bStop.Text", "Стоп");
            AddItem("bSetZero.Text", "Уст. нуля");
            // Keeps the "description|pattern" pairing that FileDialog.Filter needs; only the
            // description half is translated.
            AddItem("dlgExportPNG.Filter", "Изображение в формате PNG (*.png)|*.png");
            AddItem("dlgExportPNG.Title", "Экспорт в .png");
            AddItem("dlgExportTXT.Filter", "Текстовый файл (*.txt)|*.txt");
            AddItem("dlgExportTXT.Title", "Экспорт в .txt");
            AddItem("dlgLoad.Filter", "CSV (*.csv)|*.csv");
            AddItem("dlgLoad.Title", "Загрузить результаты");
            AddItem("dlgSave.Filter", "CSV (*.csv)|*.csv");
            AddItem("dlgSave.Title", "Сохранить результаты");
            AddItem("mFile.Text", "Файл");
            AddItem("mFileExit.Text", "Выход");
            AddItem("mFileExport.Text", "Экспорт данных в");
            // Comes after mFileExport here, unlike in the English table; its position has no
            // effect on lookup.
            AddItem("mFileAutolog.Text", "Автологирование");
            AddItem("mFileExportPDF.Text", ".pdf");
            AddItem("mFileExportPNG.Text", ".png");
            AddItem("mFileExportTXT.Text", ".txt");
            AddItem("mFileExportXLS.Text", ".xls");
            AddItem("mFileLoad.Text", "Загрузить результаты...");
            AddItem("mFileSave.Text", "Сохранить результаты...");
            AddItem("mFileStart.Text", "Пуск");
            AddItem("mFileStop.Text", "Стоп");
            AddItem("mInfo.Text", "Информация");
            AddItem("mInfoAbout.Text", "О программе...");
            AddItem("mInfoHelp.Text", "Помощь");
            AddItem("mInfoService.Text", "Сервис");
            AddItem("mInfoServiceADC.Text", "Калибровка АЦП...");
            AddItem("mInfoServiceSerial.Text", "Задать серийный номер...");
            AddItem("mInfoServiceWavelength.Text", "Калибровка по длинам волн...");
            AddItem("mMenuParams.Text", "Параметры");
            AddItem("mParamsAutoscale.Text", "Автомасштаб");
            AddItem("mParamsColour.Text", "Цвет");
            AddItem("mParamsLanguage.Text", "Язык");
            AddItem("mParamsPeriod.Text", "Период измерения");
            // The decimal point is literal text and is not formatted by the current culture, so it
            // stays "0.5" even where Russian formatting would use a comma.
            AddItem("mParamsPeriod05.Text", "0.5 Гц");
            AddItem("mParamsPeriod1.Text", "1 Гц");
            AddItem("mParamsPeriod10.Text", "10 Гц");
            AddItem("mParamsPeriod2.Text", "2 Гц");
            AddItem("mParamsPeriod5.Text", "5 Гц");
            AddItem("mParamsSetZero.Text", "Установка нуля...");
            AddItem("mParamsWavelength.Text", "Длина волны...");
            AddItem("mParamsGraphMode.Text", "Режим отображения");
            AddItem("mParamsGraphModeAverage.Text", "С осреднением");
            AddItem("mParamsGraphModeMarkers.Text", "Маркеры");
            // Confirmation message and its title for taking the current value as the zero offset.
            AddItem("mbSetZero", "Использовать текущее значение как смещение нуля?");
            AddItem("mbSetZeroTitle", "Установка нуля");
            AddItem("mParamsWavelengthRange.Text", "Диапазон длин волн");
            AddItem("mParamsWavelengthSpecify.Text", "Указать длину волны...");
            // Keeps the #VAL# marker, which lookup leaves untouched and which has to be replaced
            // afterwards.
            AddItem("mParamsWavelengthSpecify.Text#Val", "Указать длину волны (#VAL# нм)...");
            AddItem("mParamsAutosavePath.Text", "Путь для автосохранения...");
            AddItem("mWL.Text#Val", "#VAL# нм");
            // The text for this key is shorter than the English one; the tables share keys, not
            // wording.
            AddItem("mParamsSetMaxPower.Text", "Задать диапазон...");
            AddItem("mParamsWavelengthRange500.Text", "< 500 нм");
            AddItem("mParamsWavelengthRange1000.Text", "500-1100 нм");
            AddItem("mParamsWavelengthRange1600.Text", "> 1100 нм");
            // Keys with the fPower. prefix belong to the power-limit dialog, whose unit label
            // stays in milliwatts.
            AddItem("fPower.Text", "Выбор максимальной мощности");
            AddItem("fPower.l1.Text", "Мощность:");
            AddItem("fPower.l2.Text", "мВт");
            AddItem("fPower.bReset.Text", "Сброс");
            AddItem("fWavelength.Text", "Выбор длины волны");
            AddItem("bCancel.Text", "Отмена");
            AddItem("bClose.Text", "Закрыть");
            // Bare l1.Text, separate from fPower.l1.Text and fSerialNumber.l1.Text; exact matching
            // keeps all three apart.
            AddItem("l1.Text", "Длина волны:");
            AddItem("fWaveCalibration.Text", "Калибровка по длине волны");
            AddItem("bRead.Text", "Чтение");
            AddItem("bWrite.Text", "Запись");
            AddItem("fService.Text", "Калибровка АЦП");
            AddItem("lMaxPower.Text", "Предел мощности:");
            AddItem("lPrecision.Text", "Множитель:");
            AddItem("lCalDate.Text", "Дата калибровки:");
            AddItem("lPeriod.Text", "Период:");
            // The calibration form shows power in microwatts, unlike the milliwatts of the
            // power-limit dialog.
            AddItem("lPowerUnit.Text", "мкВт");
            AddItem("lPeriodUnit.Text", "мс");
            AddItem("bImport.Text", "Импорт");
            AddItem("bExport.Text", "Экспорт");
            // Keeps #NAME#, #A# and #B# with the same meaning as in the English message.
            AddItem("fService.Error", "Параметр #NAME# в устройстве [#A#] отличается от записанного [#B#]");
            AddItem("fWaveCalibration.InvalidFileText", "Ошибка формата файла");
            AddItem("fWaveCalibration.dOpen.Title", "Открыть файл калибровки длин волн");
            AddItem("fWaveCalibration.dSave.Title", "Сохранить файл калибровки длин волн");
            AddItem("fSerialNumber.Text", "Серийный номер");
            AddItem("fSerialNumber.l1.Text", "Серийный номер:");
            AddItem("fSerialNumber.bAuto.Text", "Автоматически");
            AddItem("fAbout.Text", "О программе");
            AddItem("fAbout.lSerialLabel.Text", "Серийный номер:");
            AddItem("fAbout.lLastCalibrationLabel.Text", "Дата последней калибровки:");
            AddItem("fAbout.lManDateLabel.Text", "Дата производства:");
            AddItem("fAbout.lVersionLabel.Text", "Версия ПО:");
            AddItem("fAbout.lFirmwareLabel.Text", "Версия ПО устройства:");
            // A message rather than a caption, so it has no .Text suffix.
            AddItem("SerialError", "Не удаётся вычитать серийный номер из устройства!");
        }
    }
}
