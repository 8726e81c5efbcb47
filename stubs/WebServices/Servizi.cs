// Replacement of the two web services the app calls, which can't be had: the currency quote service and the
// maker's update/user service. An HTTP proxy on 127.0.0.1: the app reaches it through http_proxy, with its URLs
// as they are written. Rates are cross rates of UnitsPerDollar.csv: units of each currency for one US dollar,
// approximate figures of one day in late 2025.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace WebServices
{
    public class Servizi
    {
        private readonly TcpListener listener;
        private readonly Dictionary<string, double> unitaPerDollaro;

        /// <summary>
        /// Listens on 127.0.0.1 at the port given (0: a free one); an app older than ultimaVersione is told to update.
        /// </summary>
        public Servizi(int porta, Version ultimaVersione)
        {
            UltimaVersione = ultimaVersione;
            unitaPerDollaro = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "UnitsPerDollar.csv")).Skip(1)
                .Select(riga => riga.Split(','))
                .ToDictionary(celle => celle[0], celle => double.Parse(celle[1], CultureInfo.InvariantCulture));
            listener = new TcpListener(IPAddress.Loopback, porta);
            listener.Start();
            Task.Run(Ascolta);
        }

        public Version UltimaVersione { get; set; }

        public int Porta
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            Servizi servizi = new Servizi(int.Parse(args[0]), new Version(args[1]));
            Console.WriteLine("web services: listening on 127.0.0.1:" + servizi.Porta);
            Thread.Sleep(Timeout.Infinite);
        }

        private async Task Ascolta()
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Servi(client));
            }
        }

        /// <summary>
        /// One request a connection: "GET http://host/path?query HTTP/1.1", as a client sends it to a proxy.
        /// </summary>
        private void Servi(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream);
                Uri uri = new Uri(reader.ReadLine().Split(' ')[1]);
                while (reader.ReadLine() != "")
                {
                }

                string risposta = Rispondi(uri);
                byte[] corpo = Encoding.UTF8.GetBytes(risposta ?? "Not Found");
                string testata = "HTTP/1.1 " + (risposta == null ? "404 Not Found" : "200 OK") +
                    "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + corpo.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(testata));
                stream.Write(corpo);
                Console.WriteLine("web services: " + uri + " -> " + (risposta ?? "404").Trim());
            }
        }

        private string Rispondi(Uri uri)
        {
            Dictionary<string, string> query = uri.Query.TrimStart('?').Split('&')
                .Select(coppia => coppia.Split('=', 2))
                .ToDictionary(coppia => coppia[0], coppia => Uri.UnescapeDataString(coppia.Length > 1 ? coppia[1] : ""));

            switch (uri.Host + uri.AbsolutePath)
            {
                case "download.finance.yahoo.com/d/quotes.csv":
                    return Quote(query["s"].Split('+'), query["f"]);
                case "www.mellanex.net/wp7app/update.aspx":
                    Version versione = new Version(Regex.Match(query["Application"], @"Version=([\d.]+)").Groups[1].Value);
                    return versione < UltimaVersione ? "Version " + UltimaVersione + " is out: do you want to update?" : "";
                case "www.mellanex.net/wp7app/user.aspx":
                    // The licence check always refuses.
                    return "This device is not allowed to use the app.";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each symbol is FROMTO=X; f=l1n answers rate,"FROM to TO" and f=sl1 "SYMBOL",rate, a line each.
        /// </summary>
        private string Quote(string[] simboli, string campi)
        {
            StringBuilder testo = new StringBuilder();
            foreach (string simbolo in simboli)
            {
                string from = simbolo.Substring(0, 3);
                string to = simbolo.Substring(3, 3);
                string cambio = unitaPerDollaro.ContainsKey(from) && unitaPerDollaro.ContainsKey(to)
                    ? (unitaPerDollaro[to] / unitaPerDollaro[from]).ToString("G6", CultureInfo.InvariantCulture)
                    : "N/A";
                if (campi == "l1n")
                    testo.Append(cambio + ",\"" + from + " to " + to + "\"\n");
                else if (campi == "sl1")
                    testo.Append("\"" + simbolo + "\"," + cambio + "\n");
                else
                    return null;
            }
            return testo.ToString();
        }
    }
}
