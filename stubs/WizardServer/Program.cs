// Stand-in for the vendor's wizard server, which this repository doesn't hold, on http://localhost:5001/.
// It answers from data/wizard.json and the folders beside it:
//   POST api/wizard/find      a FindParameters body: the programs whose programName or Description holds its keyword
//   POST api/wizard/versions  a FindWizard body: the versions whose MasterKey is its MasterKey
//   GET  a version's URL      that version's folder under data/, zipped when asked
// A body that isn't JSON gets 400 Bad Request.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;

namespace WizardServer
{
    static class Program
    {
        const string Prefix = "http://localhost:5001/";
        static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        static void Main()
        {
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(DataFolder, "wizard.json")));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            Console.WriteLine("Wizard server stand-in listening on " + Prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, data);
                }
                catch (JsonException)
                {
                    context.Response.StatusCode = 400;
                }
                context.Response.Close();
            }
        }

        static void Answer(HttpListenerContext context, JObject data)
        {
            string path = context.Request.Url.AbsolutePath;
            Console.WriteLine(context.Request.HttpMethod + " " + path);
            if (context.Request.HttpMethod == "GET")
            {
                string folder = Path.Combine(DataFolder, Path.ChangeExtension(Uri.UnescapeDataString(path).Trim('/'), null));
                if (!path.EndsWith(".zip") || !Directory.Exists(folder))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                Send(context, Zip(folder), "application/zip");
                return;
            }

            JObject body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
            {
                body = JObject.Parse(reader.ReadToEnd());
            }
            if (path == "/api/wizard/find")
            {
                string keyword = (string)body["keyword"] ?? "";
                var programs = data["programs"].Where(program => ((string)program["programName"]).Contains(keyword) || ((string)program["Description"]).Contains(keyword));
                programs = programs.Skip((int?)body["offset"] ?? 0).Take((int?)body["limit"] ?? 1000);
                SendJson(context, new JArray(programs));
            }
            else if (path == "/api/wizard/versions")
            {
                string masterKey = (string)body["MasterKey"];
                SendJson(context, new JArray(data["versions"].Where(version => (string)version["MasterKey"] == masterKey)));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        static byte[] Zip(string folder)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (string file in Directory.GetFiles(folder))
                    {
                        archive.CreateEntryFromFile(file, Path.GetFileName(file));
                    }
                }
                return stream.ToArray();
            }
        }

        static void SendJson(HttpListenerContext context, JArray list)
        {
            Send(context, Encoding.UTF8.GetBytes(list.ToString()), "application/json");
        }

        static void Send(HttpListenerContext context, byte[] content, string contentType)
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
