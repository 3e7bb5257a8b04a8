/*
 * Starts an HttpListener on a fixed localhost prefix and serves requests on a background task.
 * Each request goes to the caller's handler, and then its response is closed. Dispose closes the
 * listener, which ends the loop.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace WizardInstallation.Tests
{
    // Answers on http://localhost:5001/, the wizard server's address, with the test's own handler.
    class LocalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public LocalServer(Action<HttpListenerContext> answer)
        {
            listener.Prefixes.Add("http://localhost:5001/");
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        // GetContext throws once Dispose has closed the listener, so returning
                        // here is how the background loop ends.
                        return;
                    }
                    answer(context);
                    context.Response.Close();
                }
            });
        }

        public static void Send(HttpListenerContext context, byte[] content)
        {
            // The length has to be set before the first write, because the headers go out with it.
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
