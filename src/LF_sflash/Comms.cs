/*
 * Wraps one serial port for line-based command and reply exchange. open sets the port up at 460800
 * baud with carriage-return line endings and a two-second read timeout, tx writes one command
 * line, and rx reads one reply line. txrx pairs them under a lock so concurrent callers cannot
 * interleave. Errors in open and rx are shown in a message box instead of thrown, while tx lets
 * them propagate.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace LF_sflash
{
    public class Comms
    {
        SerialPort myPort;
        /// <summary>
        /// Shared by txrx calls so each write and its matching read happen as one unit.
        /// </summary>
        object lockThis;

        public Comms()
        {
            myPort = new SerialPort();
            lockThis = new object();
        }

        public void clearRx()
        {
            try
            {
                myPort.DiscardInBuffer();
            }
            catch { }
        }

        public void setTimeout(int time)
        {
            try
            {
                myPort.ReadTimeout = time;
            }
            catch { }
        }

        public void close()
        {
            try
            {
                myPort.Close();
            }
            catch { }
        }

        public bool open(int port)
        {
            bool ok = true;

            try
            {
                // A port number of 3 gives the name COM3.
                myPort.PortName = "COM" + port.ToString();
                myPort.BaudRate = 460800;
                myPort.NewLine = "\r";
                myPort.ReadTimeout = 2000;
                myPort.Open();
                // Drops bytes that arrived before opening, so the first reply read belongs to a
                // sent command.
                myPort.DiscardInBuffer();
            }
            catch(Exception e)
            {
                ok = false;
                MessageBox.Show(e.Message);
            }

            return ok;
        }

         public void tx(string cmd)
        {
            myPort.WriteLine(cmd);
        }
        
        public string rx()
        {
            String buffer = "";

            try
            {
                // On timeout or any read failure the error is shown and an empty string is
                // returned.
                buffer = myPort.ReadLine();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            return buffer;
        }

        public string txrx(String cmd)
        {
            string response;

            lock (lockThis)
            {
                tx(cmd);
                response = rx();
            }

            return response;
        }
    }
}
