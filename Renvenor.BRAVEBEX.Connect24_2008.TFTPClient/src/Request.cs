using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    /// <summary>
    /// One HTTP call to the REST server: the verb given, a JSON body and answer through
    /// DataContractJsonSerializer, and the Credentials sent as a Basic Authorization header.
    /// </summary>
    public class Request
    {
        private string url;
        private string method;

        public Credentials Credentials { get; set; }

        public Request()
        {
        }

        public Request(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        /// <summary>
        /// Sends the request and returns the answer's body as a string.
        /// </summary>
        public object Execute()
        {
            return Send(url, null, method);
        }

        /// <summary>
        /// Sends the request (with the body as JSON, if given) and reads the JSON answer into T.
        /// A url or method given here replaces the one given to the constructor.
        /// </summary>
        public T Execute<T>(string url = null, object body = null, string method = null) where T : class
        {
            string answer = Send(url ?? this.url, body, method ?? this.method);

            if (string.IsNullOrEmpty(answer))
            {
                return null;
            }

            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(answer)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }

        private string Send(string url, object body, string method)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method ?? "GET";
            request.Accept = "application/json";

            if (Credentials != null)
            {
                string pair = Credentials.UserName + ":" + Credentials.Password;
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(pair));
            }

            if (body != null)
            {
                request.ContentType = "application/json";
                using (Stream stream = request.GetRequestStream())
                {
                    new DataContractJsonSerializer(body.GetType()).WriteObject(stream, body);
                }
            }

            // An error status from the server surfaces as the WebException that GetResponse throws.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
