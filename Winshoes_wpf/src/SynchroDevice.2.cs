/*
 * Sets up a serial port at 9600 baud with 8 data bits, no parity, one stop bit, no handshake and
 * 2-second timeouts, but does not open it. Synchroactif is a public flag that this code never
 * reads.
 */
using System.IO.Ports;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Forms;

namespace Winshoes_wpf
{
    public class SynchroDevice
    {
        public SerialPort serialPort1 = new SerialPort();
        public bool Synchroactif = false;
        public SynchroDevice(string portname)
        {
            serialPort1.BaudRate = 9600;
            serialPort1.Handshake = Handshake.None;
            serialPort1.Parity = Parity.None;
            serialPort1.DataBits = 8;
            serialPort1.StopBits = StopBits.One;
            serialPort1.ReadTimeout = 2000;
            serialPort1.WriteTimeout = 2000;
            serialPort1.ReadBufferSize = 4096;
            serialPort1.WriteBufferSize = 2048;
            // The argument is only the number, so "3" becomes "COM3".
            serialPort1.PortName = "COM" + portname;
        }
    }
}
