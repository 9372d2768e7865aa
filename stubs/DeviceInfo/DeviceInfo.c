/* Stand-in for the native DeviceInfo library (the video transmitter's USB detection). */
int GetVideoSerialPort(void)
{
    return -1;
}
