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
        string query = start < 0 ? "" : fullUrl.Substring(start + 1);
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
        // The security pages read "user=..&group=.." as the first two pairs; the menu's links (Site1) carry only the
        // user, so a missing user or group is given empty.
        List<string> pairs = new List<string>(string.Join("&", result).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries));
        if (!(pairs.Count > 0 && pairs[0].StartsWith("user=", StringComparison.Ordinal)))
            pairs.Insert(0, "user=");
        if (!pairs.Exists(p => p.StartsWith("group=", StringComparison.Ordinal)))
            pairs.Insert(1, "group=");
        return string.Join("&", pairs);
    }
}
