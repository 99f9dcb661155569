/*
 * Prepares a serial port at 9600 baud with 8 data bits, no parity, one stop bit and no handshake,
 * with 2-second timeouts, for gait synchronisation. The port is configured but not opened here.
 */
using System.IO.Ports;

namespace Winshoes_wpf
{
    public class SynchroDevice
    {
        public SerialPort serialPort1= new SerialPort();
        public bool Synchroactif = false;
        public SynchroDevice(string portname)
        {
            //port pour la synchro de la démarche master maison
                serialPort1.BaudRate = 9600;
                serialPort1.Handshake = System.IO.Ports.Handshake.None;
                serialPort1.Parity = System.IO.Ports.Parity.None;
                serialPort1.DataBits = 8;
                serialPort1.StopBits = System.IO.Ports.StopBits.One;
                serialPort1.ReadTimeout = 2000;
                serialPort1.WriteTimeout = 2000;
                serialPort1.ReadBufferSize = 4096;
                serialPort1.WriteBufferSize = 2048;
                // For example, portname "3" gives "COM3".
                serialPort1.PortName = "COM" + portname;
        }
    }
}
