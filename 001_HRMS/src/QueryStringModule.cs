using System;
using System.Collections.Generic;
using HRMS;

// Encrypted query string of the menu and security pages: Encrypt("user=1&group=2") gives "?q=<token>",
// to which callers may append clear parameters ("&uid=0"); getDecryptParams(url) gives "user=1&group=2&uid=0".
public class QueryStringModule
{
    private const string ParamName = "q=";

    public string Encrypt(string plainParams)
    {
        string token = Global.Encrypt(plainParams ?? "");
        return "?" + ParamName + token.Replace('+', '-').Replace('/', '_').Replace('=', '.');
    }

    public string getDecryptParams(string fullUrl)
    {
        int start = fullUrl.IndexOf('?');
        if (start < 0)
            return "";
        string query = fullUrl.Substring(start + 1);
        int hash = query.IndexOf('#');
        if (hash >= 0)
            query = query.Substring(0, hash);
        List<string> result = new List<string>();
        foreach (string part in query.Split('&'))
        {
            if (part.StartsWith(ParamName, StringComparison.Ordinal))
                result.Add(Global.Decrypt(part.Substring(ParamName.Length).Replace('-', '+').Replace('_', '/').Replace('.', '=')));
            else if (part != "")
                result.Add(part);
        }
        return string.Join("&", result);
    }
}
