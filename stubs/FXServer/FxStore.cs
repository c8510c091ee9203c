// Stand-in for the FX server: its in-memory tables, sessions and request plumbing. One table per
// controller, loaded from seed.json; nothing is written back to disk.
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FXServer
{
    /// <summary>An error the client reads as a 400 with {"Message": ...}.</summary>
    public class Bad : Exception
    {
        public Bad(string message) : base(message) { }
    }

    /// <summary>One request: its values (header first, then query), body, form and session user.</summary>
    public class Rq
    {
        public HttpContext Ctx;
        public JObject User;
        public string Text;
        public JToken Body;
        public IFormCollection Form;
        public string[] Parts;

        public string S(string name)
        {
            if (Ctx.Request.Headers.TryGetValue(name, out var h)) return h.ToString();
            if (Ctx.Request.Query.TryGetValue(name, out var q)) return q.ToString();
            return null;
        }
        public int I(string name) => int.TryParse(S(name), out int v) ? v : 0;
        public bool B(string name) => S(name) is "1" or "true" or "True";
        public int Me => (int)User["UserID"];
        public byte[] File()
        {
            var f = Form?.Files.FirstOrDefault() ?? throw new Bad("No file was sent.");
            using var ms = new MemoryStream();
            f.CopyTo(ms);
            return ms.ToArray();
        }
    }

    public partial class FxStore
    {
        const string Scheme = "fauthorzationschemex";
        readonly JObject db, seed;
        readonly Dictionary<string, int> lastIds = new Dictionary<string, int>();
        readonly Dictionary<string, JObject> sessions = new Dictionary<string, JObject>();
        readonly Dictionary<string, Func<Rq, object>> routes = new Dictionary<string, Func<Rq, object>>();
        readonly object gate = new object();

        public FxStore(string seedPath)
        {
            db = JObject.Parse(File.ReadAllText(seedPath));
            // File contents are kept as bytes (base64) under "Data".
            foreach (var o in db.Descendants().OfType<JObject>().Where(o => o["Content"] != null).ToList())
            {
                o["Data"] = Convert.ToBase64String(Encoding.UTF8.GetBytes((string)o["Content"]));
                o.Remove("Content");
            }
            seed = (JObject)db.DeepClone();
            MapRoutes();
        }

        void On(string method, string route, Func<Rq, object> handler) => routes[method + " " + route.ToLowerInvariant()] = handler;

        public async Task Handle(HttpContext ctx)
        {
            string path = ctx.Request.Path.Value ?? "";
            int at = path.IndexOf("/api/", StringComparison.OrdinalIgnoreCase);
            string[] parts = at < 0 ? new string[0] : path.Substring(at + 5).Trim('/').Split('/');
            string route = parts.Length == 0 ? "" : (parts[0] + "/" + (parts.Length > 1 && parts[0] != "1.0" ? parts[1] : "")).ToLowerInvariant();
            var rq = new Rq { Ctx = ctx, Parts = parts };
            if (ctx.Request.HasFormContentType) rq.Form = await ctx.Request.ReadFormAsync();
            else
            {
                rq.Text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
                try { rq.Body = string.IsNullOrWhiteSpace(rq.Text) ? null : JToken.Parse(rq.Text); } catch (JsonException) { }
            }
            object result;
            int status = 200;
            lock (gate)
            {
                try
                {
                    if (!routes.TryGetValue(ctx.Request.Method + " " + route, out var handler))
                        throw new Bad($"No route {ctx.Request.Method} {path}.");
                    bool open = route == "user/authenticateuser" || route.StartsWith("districtforms/") || route.StartsWith("1.0/");
                    if (!open)
                    {
                        string auth = ctx.Request.Headers.Authorization.ToString();
                        string token = auth.StartsWith(Scheme + " ") ? auth.Substring(Scheme.Length + 1) : "";
                        if (!sessions.TryGetValue(token, out rq.User)) { ctx.Response.StatusCode = 401; return; }
                    }
                    result = handler(rq);
                }
                catch (Bad ex) { status = 400; result = new JObject { ["Message"] = ex.Message }; }
                catch (Exception ex) { status = 500; result = ex.Message; }
            }
            ctx.Response.StatusCode = status;
            if (status == 500) { await ctx.Response.WriteAsync((string)result); return; }
            byte[] bytes = result as byte[];
            ctx.Response.ContentType = bytes != null ? "application/octet-stream" : "application/json";
            bytes ??= Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
            ctx.Response.ContentLength = bytes.Length;
            await ctx.Response.Body.WriteAsync(bytes);
        }

        // ---- tables ----

        JArray T(string table)
        {
            if (db[table] is not JArray a) db[table] = a = new JArray();
            return a;
        }
        IEnumerable<JObject> All(string table) => T(table).Cast<JObject>();
        JObject Find(string table, string key, int id) => All(table).FirstOrDefault(o => (int?)o[key] == id);
        JObject One(string table, string key, int id) => Find(table, key, id) ?? throw new Bad($"{table}: no item with {key} {id}.");
        int Add(string table, string key, JObject o)
        {
            // An ID is never handed out twice: past every row the table holds, had in the seed or was given.
            int id = All(table).Concat(seed[table]?.Children<JObject>() ?? Enumerable.Empty<JObject>())
                .Select(x => (int?)x[key] ?? 0).Append(lastIds.GetValueOrDefault(table)).Max() + 1;
            o[key] = lastIds[table] = id;
            T(table).Add(o);
            return id;
        }
        bool Replace(string table, string key, JToken sent)
        {
            var o = (JObject)sent ?? throw new Bad("Nothing was sent.");
            One(table, key, (int)o[key]).Merge(o, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            return true;
        }
        bool Remove(string table, string key, int id)
        {
            One(table, key, id).Remove();
            return true;
        }
        static JArray Arr(IEnumerable<JToken> items) => new JArray(items);
        static byte[] Data(JObject o) => Convert.FromBase64String((string)o["Data"] ?? "");
        static bool Has(string text, string part) => (text ?? "").IndexOf(part ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
        static bool Same(string a, string b) => string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        static DateTime? Date(string s) => DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;

        // ---- labels: folders keep {name: value}, documents and templates [{Name, DataType, Value}] ----

        /// <summary>Sets the typed value fields of a label model from its stored text.</summary>
        static JObject Typed(JObject label, int dataType, string value)
        {
            label["DataType"] = dataType;
            label["IndexType"] = dataType;
            switch (dataType)
            {
                case 1: label["DecimalValue"] = decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var m) ? m : 0m; break;
                case 2: case 4: label["IntValue"] = int.TryParse(value, out var i) ? i : 0; break;
                case 3: label["DateValue"] = Date(value) is DateTime d ? d : null; break;
                default: label["TextValue"] = value; break;
            }
            return label;
        }

        /// <summary>The stored text of a label model sent by a client, read by its DataType.</summary>
        static string ValueOf(JToken label)
        {
            if (label["Value"] != null) return (string)label["Value"];
            switch ((int?)label["DataType"] ?? 0)
            {
                case 1: return ((decimal?)label["DecimalValue"] ?? 0).ToString(CultureInfo.InvariantCulture);
                case 2: case 4: return ((int?)label["IntValue"] ?? 0).ToString();
                case 3: return label["DateValue"]?.Type == JTokenType.Date ? ((DateTime)label["DateValue"]).ToString("yyyy-MM-dd") : "";
                default: return (string)label["TextValue"];
            }
        }

        IEnumerable<JObject> LockerDefs(int lockerId) => All("LockerLabels").Where(l => (int)l["LockerID"] == lockerId).OrderBy(l => (int?)l["SortOrder"] ?? 0);

        JArray FolderLabels(JObject folder) => Arr(LockerDefs((int)folder["LockerID"]).Select(def =>
            Typed(new JObject { ["FolderIndexID"] = def["FolderIndexID"], ["LockerID"] = folder["LockerID"], ["FolderID"] = folder["FolderID"], ["SortOrder"] = def["SortOrder"], ["Name"] = def["Name"] },
                  (int)def["DataType"], (string)folder["Labels"]?[(string)def["Name"]])));

        static JArray DocLabels(JObject doc, string idKey = "DocumentID") => Arr(((JArray)doc["Labels"] ?? new JArray()).Select((l, n) =>
            Typed(new JObject { ["DocumentIndexID"] = n + 1, [idKey] = doc[idKey], ["LockerID"] = doc["LockerID"], ["FolderID"] = doc["FolderID"], ["Name"] = l["Name"], ["SortOrder"] = n + 1 },
                  (int?)l["DataType"] ?? 0, ValueOf(l))));

        static JArray StoredLabels(JToken sent) => Arr((sent ?? new JArray()).Select(l =>
            new JObject { ["Name"] = l["Name"], ["DataType"] = (int?)l["DataType"] ?? 0, ["Value"] = ValueOf(l) }));

        // ---- replies ----

        /// <summary>A folder as FolderModel; UserDefinedColumn 1..5 from the cabinet's labels in
        /// SortOrder, or the labels named in UserDefinedColumns.</summary>
        JObject FolderOut(JObject f, string columns = null)
        {
            var o = new JObject();
            foreach (var k in new[] { "FolderID", "LockerID", "FolderName", "CreatedOn", "CreatedBy", "ModifiedOn", "ModifiedBy", "SecurityNumber", "StatusID", "StatusUserID", "IsDeleted" })
                if (f[k] != null) o[k] = f[k];
            o["AllowView"] = o["AllowEdit"] = o["AllowDelete"] = true;
            o["FolderCount"] = All("SubFolders").Count(s => (int)s["FolderID"] == (int)f["FolderID"]);
            o["DocumentCount"] = All("Documents").Count(d => (int)d["FolderID"] == (int)f["FolderID"] && !((bool?)d["IsDeleted"] ?? false));
            var names = LockerDefs((int)f["LockerID"]).Select(d => (string)d["Name"]).ToList();
            var chosen = (columns ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Where(n => names.Contains(n)).ToList();
            if (chosen.Count > 0) names = chosen;
            for (int i = 0; i < 5 && i < names.Count; i++)
            {
                o["UserDefinedColumnName" + (i + 1)] = names[i];
                o["UserDefinedColumnValue" + (i + 1)] = f["Labels"]?[names[i]];
            }
            return o;
        }

        string SecurityName(JToken number) => (string)Find("Securities", "SecurityNumber", (int?)number ?? 0)?["Name"] ?? "";

        /// <summary>A document as RecordModel; the rights follow its security and the user.</summary>
        JObject DocOut(JObject d, Rq rq)
        {
            var o = new JObject();
            foreach (var k in new[] { "LockerID", "FolderID", "DocumentID", "CategoryID", "Name", "DocExtension", "StatusID", "StatusUserID", "CreatedByName", "CreatedOn", "ModifiedByName", "ModifiedOn", "ParentID", "SubFolderID", "IsDeleted", "SecurityNumber" })
                if (d[k] != null) o[k] = d[k];
            o["SizeBytes"] = Data(d).Length;
            o["SecurityName"] = SecurityName(d["SecurityNumber"]);
            var sec = Find("Securities", "SecurityNumber", (int?)d["SecurityNumber"] ?? 0);
            o["AllowView"] = true;
            o["AllowCreate"] = sec?["CreateUsers"]?.Any(u => (int)u == rq.Me) ?? false;
            o["AllowEdit"] = sec?["EditUsers"]?.Any(u => (int)u == rq.Me) ?? false;
            o["AllowDelete"] = (bool?)rq.User["IsAdministrator"] ?? false;
            return o;
        }

        static JObject UserOut(JObject u)
        {
            var o = (JObject)u.DeepClone();
            o.Remove("Password");
            o.Remove("Lockers");
            o.Remove("Groups");
            return o;
        }
    }
}
