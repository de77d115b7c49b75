// Stand-in for the game's news server: listens on 127.0.0.1:11000, reads a message up to
// <EOF>, prints it, answers <WaitForInfo> with the news line (first argument) and
// <WaitForWhatsNew> with the what's-new text (second argument), then closes the connection.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class NewsServer
{
    public static void Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var encoding = Encoding.GetEncoding(1251);
        var extraLine = args.Length > 0 ? args[0] : "News of the day";
        var whatsNew = args.Length > 1 ? args[1] : "What is new in this version";
        var listener = new TcpListener(IPAddress.Loopback, 11000);
        listener.Start();
        Console.WriteLine("News server listening on 127.0.0.1:11000");
        while (true)
        {
            using (var client = listener.AcceptTcpClient())
            {
                var stream = client.GetStream();
                var message = new StringBuilder();
                var buffer = new byte[256];
                int read;
                while (!message.ToString().Contains("<EOF>") && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    message.Append(encoding.GetString(buffer, 0, read));
                Console.WriteLine("Received: " + message);
                var text = message.ToString();
                var answer = text.Contains("<WaitForInfo>") ? "<ExtraLine>" + extraLine
                    : text.Contains("<WaitForWhatsNew>") ? "<WhatsNew>" + whatsNew : string.Empty;
                var bytes = encoding.GetBytes(answer);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
