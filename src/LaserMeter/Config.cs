/*
 * Keeps settings as key=value lines in a text file under the user's application-data folder. Load
 * reads that file if it exists, then CheckParams adds defaults for missing keys and makes sure the
 * data folder exists. Save writes every pair back, creating the folder first. Keys are matched
 * exactly, case and spaces included.
 */
using System;
using System.Collections.Generic;
using System.IO ;

namespace LaserMeter {
    class Config {

        protected List<KeyParam> Params = new List<KeyParam>();

        protected string GetConfigPath() {
            string AppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string CytemexPath = Path.Combine(AppDataPath, "LaserMeter");
            string ConfigFilePath = Path.Combine(CytemexPath, "config.txt");

            return ConfigFilePath;
        }

        public void Load ( ) {
            string CP = GetConfigPath();
            if (File.Exists( CP )){
                string[] Lines = File.ReadAllLines(CP);
                ProcessLines(Lines);
            }
            CheckParams();
        }

        /// <summary>
        /// Every entry with this key is updated, and nothing is added when the key is absent.
        /// </summary>
        public void SetParam(string Name,string Value) {
            foreach( KeyParam KP in Params ) {
                if (KP.Key == Name) KP.Value = Value;
            }
        }

        /// <summary>
        /// When a key appears more than once, the first entry wins.
        /// </summary>
        public string GetParam(string Name) {
            foreach (KeyParam KP in Params) {
                if (KP.Key == Name) return KP.Value;
            }
            return null;
        }

        private void ProcessLines(string[] Lines) {
            foreach ( string Line in Lines ) {
                // Only lines with exactly one '=' are kept, and the text is not trimmed. "a=b"
                // becomes a pair, while "a=b=c" and lines with no '=' are dropped.
                string[] Parts = Line.Split(new char[] { '=' });
                if ( Parts.Length == 2 ) {
                    Params.Add(new KeyParam(Parts[0], Parts[1]));
                }
            }
        }

        protected string GetDefaultPath() {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PowerMeterData\\";
        }

        /// <summary>
        /// An existing path that no longer exists is replaced by the default folder under the
        /// user's documents. The later keys get fixed defaults, and lang takes the current UI
        /// culture's two-letter code.
        /// </summary>
        public void CheckParams() {
            string Key = GetParam("path");
            if ( Key != null ) {
                if (!Directory.Exists(Key)){
                    SetParam("path", GetDefaultPath());
                }
            }
            else Params.Add(new KeyParam("path", GetDefaultPath()));


            string Key2 = GetParam("autolog");
            if ( Key2 == null ) Params.Add(new KeyParam("autolog","0"));

            // The path is read again because it may have just been added or replaced above. The
            // folder is created here so later file writes have somewhere to go.
            Key = GetParam("path");
            if (!Directory.Exists(Key)) Directory.CreateDirectory(Key);

            string Lang = GetParam("lang");
            if ( Lang == null ) {
                Lang = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                Params.Add(new KeyParam("lang", Lang));
            }

            string Key3 = GetParam("graphmode");
            if ( Key3 == null ) {
                Params.Add(new KeyParam("graphmode","average"));
            }

            string Key4 = GetParam("wavelength");
            if ( Key4 == null ) {
                Params.Add(new KeyParam("wavelength", "500" ));
            }

        }

        public void Save() {
            string CP = GetConfigPath();
            List<string> NP = new List<string>();
            foreach( KeyParam KP in Params ) {
                NP.Add(KP.Key + "=" + KP.Value);
            }

            string Dir = Path.GetDirectoryName(CP);
            if (!Directory.Exists(Dir)) Directory.CreateDirectory(Dir);
            File.WriteAllLines(CP, NP.ToArray() ) ;
        }

        protected class KeyParam{
            public string  Key ;
            public string  Value;
            public KeyParam(string K,string V) {
                Key = K;
                Value = V;
            }

            
        }



    }
}
