/*
 * Sends HTTP messages to a device over a serial port and passes incoming bytes and port events to
 * the registered data receivers. The port is opened lazily by Validate or the first write and then
 * kept open. Its base stream and event handlers are reused until Disconnect closes them. Failures
 * are added to Errors as messages and reported as false, rather than thrown.
 */
using System.IO.Ports;

namespace IxviDor.Products.Base.Models.Device.RestApi.Connections;

public class SerialPortConnection : AbstractConnection
{
    private readonly string portName;
    private SerialPort? port;
    /// <summary>
    /// Non-null only while the port is open. Connect uses it as its already-connected marker.
    /// </summary>
    private Stream? stream;

    public SerialPortConnection(string portName)
    {
        this.portName = portName;
    }

    /// <summary>
    /// Works in any state, including when nothing was opened. Handlers are removed before Close, so
    /// no callbacks run after the port is released.
    /// </summary>
    public override void Disconnect()
    {
        try
        {
            stream?.Close();
        }
        catch (Exception)
        {
            // ignored
        }

        stream = null;
        if (port != null)
        {
            port.DataReceived -= Callback_OnDataReceived;
            port.ErrorReceived -= Callback_OnErrorReceived;
            port.PinChanged -= Callback_OnPinChanged;
            port.Close();
        }

        port = null;
    }

    /// <summary>
    /// Whether the port can be opened; an opened port stays open for the next write.
    /// </summary>
    public override Task<bool> Validate()
    {
        return Task.FromResult(Connect());
    }

    /// <summary>
    /// Any exception while reading the port state counts as closed.
    /// </summary>
    public bool IsOpen()
    {
        if (port == null)
        {
            return false;
        }

        try
        {
            return port.IsOpen;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private bool Connect()
    {
        // An open connection is reused. Example: Validate opens the port, and the following Write
        // returns true here without opening it again.
        if (stream != null)
        {
            return true;
        }

        // In milliseconds, applied to both the port and its base stream.
        var timeout = 30000;
        try
        {
            port = new SerialPort(portName, 576000)
            {
                DtrEnable = true, RtsEnable = true, ReadTimeout = timeout, WriteTimeout = timeout, Handshake = Handshake.None
            };
            port.Open();
        }
        catch (UnauthorizedAccessException)
        {
            Errors.Add(string.Format(Properties.Resources.Resources_Device_Error_PortIsInUse, portName));
            Disconnect();
            return false;
        }
        catch (Exception e)
        {
            Errors.Add(string.Format(Properties.Resources.Resources_Device_Error_ExceptionThrownWhileConnecting,
                e.Message));
            Disconnect();
            return false;
        }

        // Handlers are attached only after Open succeeds; a port that failed to open is released above.
        stream = port.BaseStream;
        port.DataReceived += Callback_OnDataReceived;
        port.ErrorReceived += Callback_OnErrorReceived;
        port.PinChanged += Callback_OnPinChanged;

        stream.WriteTimeout = timeout;
        stream.ReadTimeout = timeout;
        return true;
    }

    private bool Write(byte[] data)
    {
        // Connects on demand, so a write can fail here with the connect errors already recorded.
        if (!Connect())
        {
            return false;
        }

        try
        {
            stream!.Write(data, 0, data.Length);
        }
        catch (Exception e)
        {
            Errors.Add(string.Format(Properties.Resources.Device_Error_Exception_thrown_while_writing, e.Message));
            return false;
        }

        return true;
    }

    public override bool Write(
        HttpMessage httpMessage)
    {
        // The message is serialized to bytes and sent in one write.
        return Write(httpMessage.BuildByteString());
    }

    private void Callback_OnDataReceived(object sender, SerialDataReceivedEventArgs eventArgs)
    {
        DataReceived dataReceived;
        var port = (SerialPort)sender;
        // Reads only the bytes available at this moment. Data that arrives later fires another
        // event.
        var buf = new byte[port.BytesToRead];
        try
        {
            port.Read(buf, 0, buf.Length);
            dataReceived = new DataReceived(true, buf, null);
        }
        catch (Exception e)
        {
            dataReceived = new DataReceived(false, null,
                string.Format(Properties.Resources.Resources_Device_Error_Exception_thrown_while_reading, e.Message));
        }

        // Example: if BytesToRead was 0, receivers are not notified, even for a failed read.
        if (buf.Length == 0)
        {
            return;
        }

        dataReceivers.ForEach(dataReceiver => { dataReceiver.OnDataReceived(dataReceived); });
    }

    private void Callback_OnErrorReceived(object sender, SerialErrorReceivedEventArgs eventArgs)
    {
        var dataReceived = new DataReceived(false, null, Properties.Resources.Resources_Device_Error_PortErrorReceived);
        // Port errors reach receivers as failed DataReceived results, not as exceptions.
        dataReceivers.ForEach(dataReceiver => { dataReceiver.OnDataReceived(dataReceived); });
    }

    private void Callback_OnPinChanged(object sender, SerialPinChangedEventArgs eventArgs)
    {
        var dataReceived = new DataReceived(false, null, Properties.Resources.Resources_Device_Error_PinChangedReceived);
        // Pin changes are also reported to receivers as failures.
        dataReceivers.ForEach(dataReceiver => { dataReceiver.OnDataReceived(dataReceived); });
    }

    /// <summary>
    /// This connection reads responses with a MultiResponseParser.
    /// </summary>
    public override ResponseParser.AbstractResponseParser CreateResponseParser()
    {
        return new ResponseParser.MultiResponseParser();
    }
}
