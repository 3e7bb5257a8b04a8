/*
 * Static helpers that serialize a T1 body to JSON, POST it and deserialize the reply into T2.
 * Request posts to one fixed base address and adds a checksum header from the static checksum
 * field. RequestV2 posts to a local base address and turns status and transport failures into
 * custom exception types. Both block on .Result, so they run synchronously on the calling thread.
 */
using ALNORO.Exceptions;
using Newtonsoft.Json;
using System;
using System.Text;

namespace WizardInstallation
{
    class HttpRequest
    {
        static string _username = "";
        static int _errorRetry = 3;

        public static string loginusername = "";
        public static string _profileCode = "";
        public static string checksum = "";
        public static T2 Request<T2, T1>(string path, T1 item)
        {
            using (var client = new System.Net.Http.HttpClient())
            {
                client.BaseAddress = new Uri("http://api.example:7002");
                // Reads the static checksum at call time, so whatever value it holds when Request
                // runs is the one sent.
                client.DefaultRequestHeaders.Add("checksum", checksum);
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(item);
                var content = new System.Net.Http.StringContent(json, Encoding.UTF8, "application/json");


                System.Net.Http.HttpResponseMessage response = client.PostAsync(path, content).Result;
                string result = response.Content.ReadAsStringAsync().Result;
                return JsonConvert.DeserializeObject<T2>(result);

            }

        }

        public static T2 RequestV2<T2, T1>(string path, T1 item)
        {
            System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
            client.BaseAddress = new Uri("http://localhost:5001");
            try
            {
                string json = JsonConvert.SerializeObject(item);
                var content = new System.Net.Http.StringContent(json, Encoding.UTF8, "application/json");
                System.Net.Http.HttpResponseMessage response = client.PostAsync(path, content).Result;

                // Only 401 and 400 get dedicated exceptions; any other status falls through and
                // its body is deserialized as T2.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorisedException("Unauthorised. Please Re-Login your cloud panel.");
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    throw new BadDataException("Bad Request.");
                }

                string result = response.Content.ReadAsStringAsync().Result;
                return JsonConvert.DeserializeObject<T2>(result);
            }
            catch (System.Net.Http.HttpRequestException ex)
            {
                throw new InvalidRequestException(ex.Message);
            }
            catch (ArgumentNullException ex)
            {
                throw new InvalidRequestException(ex.Message);
            }
            catch (AggregateException ex)
            {
                throw new InvalidRequestException(ex.Message);
            }
            finally
            {
                // Runs on every path, including after the rethrown exceptions.
                client.Dispose();
            }
        }

    }
}
