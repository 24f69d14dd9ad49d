namespace LaserMeter.Link
{
}
