/*
 * Talks to a TCP server using one short connection per message: connect, send text encoded with
 * code page 1251, read until the server closes, then close. Awake starts one such exchange for a
 * connect greeting, and SendMsgToServer starts a new thread per message. A shared lock makes
 * exchanges take turns, because they all use the same static socket, response string and three
 * reset events. Replies tagged ExtraLine or WhatsNew are stored in static strings with flags that
 * other scripts poll and clear.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;


public class Server : MonoBehaviour
{
    const int port = 11000;
    /// <summary>
    /// Read from the environment when the class is first used, with a fixed fallback. It is parsed
    /// by IPAddress.Parse on each exchange, so it must be a literal IP address, not a host name.
    /// </summary>
    public static string Address = Environment.GetEnvironmentVariable("NEWS_SERVER_ADDRESS") ?? "203.0.113.10";
    static Socket client;
    static Thread mThread;
    static Thread SecondThread;
    public static bool localmode = false;

    public static bool recieveExtraLine = false;
    public static bool recieveWhatsNew = false;

    public static string ExtraLineString = string.Empty;
    public static string WhatsNewString = string.Empty;
    public static string MessageToServer = string.Empty;
    /// <summary>
    /// Built once at static initialization, so it holds whatever GoogleAnalytics.id was at that
    /// moment.
    /// </summary>
    public static string ConnectMessage = string.Concat("Client with id ", GoogleAnalytics.id, " connected <EOF>");

    #region Thread
    /// <summary>
    /// Each event lets the worker thread block until the matching async callback finishes.
    /// Callbacks set it on failure too, so a failed step does not leave the thread waiting, and the
    /// finally block resets all three for the next exchange.
    /// </summary>
    static ManualResetEvent connectDone = new ManualResetEvent(false);
    static ManualResetEvent sendDone = new ManualResetEvent(false);
    static ManualResetEvent receiveDone = new ManualResetEvent(false);
    static String response = string.Empty;
    static readonly object exchange = new object();
    #endregion
    void Awake()
    {
        DontDestroyOnLoad(this);
        mThread = new Thread(StartClient);
        mThread.Start();
        print("Thread done...");
    }

    private static void StartClient()
    {
        // Holding the lock for the whole exchange keeps a SendMessage thread from replacing the
        // shared socket or events mid-exchange.
        lock (exchange)
        try
        {
            IPAddress ipAddress = IPAddress.Parse(Address);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);

            // Create a TCP/IP socket.
            client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Connect to the remote endpoint.
            client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), client);
            connectDone.WaitOne();
            Send(client, ConnectMessage);
            sendDone.WaitOne();
            Receive(client);
            receiveDone.WaitOne();
            Debug.Log("Response received :" + response);
            client.Shutdown(SocketShutdown.Both);
        }
        catch (Exception e)
        {
            Debug.Log("Cant connect");
            Debug.Log(e.ToString());
        }
        finally
        {
            if (client != null)
                client.Close();
            receiveDone.Reset();
            connectDone.Reset();
            sendDone.Reset();
        }
    }

    private static void SendMessage(object message)
    {
        lock (exchange)
        try
        {
            IPAddress ipAddress = IPAddress.Parse(Address);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);

            // Create a TCP/IP socket.
            client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Connect to the remote endpoint.
            client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), client);
            connectDone.WaitOne();
            Send(client, (string)message);
            sendDone.WaitOne();
            Receive(client);
            receiveDone.WaitOne();

            // A reply such as "Hello<ExtraLine>" sets the flag and stores "Hello", while a reply
            // that is only the tag is ignored. Each tag is removed wherever it appears.
            if (response.Contains("<ExtraLine>") && response != "<ExtraLine>")
            {
                recieveExtraLine = true;
                ExtraLineString = response.Replace("<ExtraLine>", string.Empty);
            }

            if (response.Contains("<WhatsNew>") && response != "<WhatsNew>")
            {
                recieveWhatsNew = true;
                WhatsNewString = response.Replace("<WhatsNew>", string.Empty);
            }
            Debug.Log("Response received :" + response);
            client.Shutdown(SocketShutdown.Both);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
        finally
        {
            if (client != null)
                client.Close();
            receiveDone.Reset();
            connectDone.Reset();
            sendDone.Reset();
        }
    }

    private static void ConnectCallback(IAsyncResult ar)
    {
        try
        {
            // Retrieve the socket from the state object.
            Socket client = (Socket)ar.AsyncState;
            // Complete the connection.
            client.EndConnect(ar);
            Debug.Log("Socket connected to " + client.RemoteEndPoint.ToString());
            // Signal that the connection has been made.
            connectDone.Set();
        }
        catch (Exception e)
        {
            Debug.Log("Cant connect");
            Debug.Log(e.ToString());
            connectDone.Set();
        }
    }

    private static void Receive(Socket client)
    {
        try
        {
            // Cleared first so a failed or empty read leaves no earlier reply behind.
            response = string.Empty;
            // Create the state object.
            StateObject state = new StateObject();
            state.workSocket = client;
            // Begin receiving the data from the remote device.
            client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            receiveDone.Set();
        }
    }

    private static void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            // Retrieve the state object and the client socket from the asynchronous state object.
            StateObject state = (StateObject)ar.AsyncState;
            Socket client = state.workSocket;
            int bytesRead = client.EndReceive(ar);
            // Data is accumulated chunk by chunk. A zero-byte read means the server closed its
            // side, which is the only signal that the reply is complete.
            if (bytesRead > 0)
            {
                state.sb.Append(Encoding.GetEncoding(1251).GetString(state.buffer, 0, bytesRead));
                client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
            }
            else
            {
                // With zero bytes the append adds nothing; a reply of one character or none leaves
                // response empty.
                if (state.sb.Length > 1)
                {
                    state.sb.Append(Encoding.GetEncoding(1251).GetString(state.buffer, 0, bytesRead));
                    response = state.sb.ToString();
                }
                receiveDone.Set();
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            receiveDone.Set();
        }
    }

    /// <summary>
    /// Appends the end marker and hands the text to a new thread, so the call returns before any
    /// reply arrives. Callers see results only later, through the static flags.
    /// </summary>
    public static void SendMsgToServer(string data)
    {
        MessageToServer = data + "<EOF>";
        SecondThread = new Thread(SendMessage);
        SecondThread.Start(MessageToServer);
    }

    private static void Send(Socket client, String data)
    {
        byte[] byteData = Encoding.GetEncoding(1251).GetBytes(data);
        client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), client);
    }

    private static void SendCallback(IAsyncResult ar)
    {

        try
        {
            // Also stores the socket back into the shared client field.
            client = (Socket)ar.AsyncState;
            int bytesSent = client.EndSend(ar);
            Debug.Log("Sent" + bytesSent + "bytes to server.");
            sendDone.Set();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            sendDone.Set();
        }
    }

    /// <summary>
    /// Runs one greeting exchange synchronously on the calling thread.
    /// </summary>
    public static int Main(String[] args)
    {
        StartClient();
        return 0;
    }
}
