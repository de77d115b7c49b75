using System.Net.Sockets;
using System.Text;

/// <summary>
/// State of one asynchronous receive: the socket, a buffer for each read and the text so far.
/// </summary>
public class StateObject
{
    public const int BufferSize = 256;
    public Socket workSocket;
    public byte[] buffer = new byte[BufferSize];
    public StringBuilder sb = new StringBuilder();
}
