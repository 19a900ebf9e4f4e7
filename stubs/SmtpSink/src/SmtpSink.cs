/*
 * Stands in for the garage's SMTP server (none can be reached here). It accepts every message on
 * the given port of this machine and keeps each one, as received after DATA, in a file
 * <n>.eml of its folder. Run: SmtpSink.exe [port (2525)] [folder (mail)].
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpSink
{
    public class SmtpSink
    {
        private readonly TcpListener _listener;
        private readonly string _folder;
        private int _count;

        public SmtpSink(int port, string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            var sink = new SmtpSink(args.Length > 0 ? int.Parse(args[0]) : 2525, args.Length > 1 ? args[1] : "mail");
            Console.WriteLine("SMTP on port {0}, mail kept in {1}", sink.Port, Path.GetFullPath(sink._folder));
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept()
        {
            while (true)
            {
                var client = _listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost SMTP");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
                    if (command == "QUIT") { writer.WriteLine("221 Bye"); return; }
                    // Every command other than QUIT and DATA gets 250 OK, unknown ones included,
                    // and DATA is taken with no MAIL or RCPT before it. An SMTP server as the
                    // standard describes answers such commands with 5xx codes.
                    if (command != "DATA") { writer.WriteLine("250 OK"); continue; }
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    var message = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                        message.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                    File.WriteAllText(Path.Combine(_folder, Interlocked.Increment(ref _count) + ".eml"), message.ToString());
                    writer.WriteLine("250 OK");
                }
            }
        }
    }
}
