// Stand-in for Unity's web requests (UnityEngine.WWW, WWWForm; UnityEngine.Networking). There is no
// network here: a request is done as soon as it is made, with the error "no network" and empty text.
using System;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url, byte[] postData)
        {
        }

        public bool isDone => true;
        public string error => "no network";
        public string text => "";
        public override bool keepWaiting => !isDone;
    }

    public class WWWForm
    {
        readonly StringBuilder fields = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0) fields.Append('&');
            fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }

        // The fields, url-encoded.
        public byte[] data => Encoding.UTF8.GetBytes(fields.ToString());
    }
}

namespace UnityEngine.Networking
{
    // src only imports this namespace (using UnityEngine.Networking) and calls nothing in it.
    public class UnityWebRequest
    {
    }
}
