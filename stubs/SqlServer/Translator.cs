// Stand-in for SQL Server: rewrites the SQL Server dialect this project uses into SQLite's.
// Splits batches into statements; TOP n -> LIMIT n; CONVERT(varchar(10), x, 111) -> yyyy/MM/dd;
// CONVERT(FLOAT, x) -> CAST(x AS REAL); CREATE TABLE: IDENTITY(1,1) columns (a trigger numbers them
// 1, 2, 3...), COLLATE NOCASE on text and uniqueidentifier columns; GO lines in the schema script.
using System.Text;
using System.Text.RegularExpressions;

static class Translator
{
    static readonly HashSet<string> NoCaseTypes = new(StringComparer.OrdinalIgnoreCase)
        { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "uniqueidentifier" };

    // Tokens: whitespace, comments, 'strings', [names], "names", words, single characters.
    static List<string> Tokenize(string sql)
    {
        var list = new List<string>();
        int i = 0;
        while (i < sql.Length)
        {
            int start = i;
            char c = sql[i];
            if (char.IsWhiteSpace(c)) while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i < sql.Length && sql[i] != '\n') i++; }
            else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
            }
            else if (c == '\'' || c == '"' || c == '[')
            {
                char close = c == '[' ? ']' : c;
                i++;
                while (i < sql.Length)
                {
                    if (sql[i] == close)
                    {
                        if (i + 1 < sql.Length && sql[i + 1] == close) { i += 2; continue; }
                        i++;
                        break;
                    }
                    i++;
                }
            }
            else if (IsWordChar(c)) while (i < sql.Length && IsWordChar(sql[i])) i++;
            else i++;
            list.Add(sql.Substring(start, i - start));
        }
        return list;
    }

    static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
    static bool IsBlank(string t) => char.IsWhiteSpace(t[0]) || t.StartsWith("--") || t.StartsWith("/*");
    static bool Is(string t, string word) => string.Equals(t, word, StringComparison.OrdinalIgnoreCase);
    static string Bare(string name) => name.Length > 1 && name[0] == '[' ? name.Substring(1, name.Length - 2) : name;

    static int NextSignificant(List<string> t, int i)
    {
        while (i < t.Count && IsBlank(t[i])) i++;
        return i;
    }

    // Index of the ')' that closes the '(' at index open.
    static int Matching(List<string> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i] == "(") depth++;
            else if (t[i] == ")" && --depth == 0) return i;
        }
        return t.Count - 1;
    }

    // Splits t[from..to) at top-level commas.
    static List<List<string>> SplitCommas(List<string> t, int from, int to)
    {
        var parts = new List<List<string>> { new List<string>() };
        int depth = 0;
        for (int i = from; i < to; i++)
        {
            if (t[i] == "(") depth++;
            else if (t[i] == ")") depth--;
            if (t[i] == "," && depth == 0) parts.Add(new List<string>());
            else parts[^1].Add(t[i]);
        }
        return parts;
    }

    /// <summary>The statements of a batch, split at top-level semicolons (empty ones dropped).</summary>
    public static List<string> SplitStatements(string batch)
    {
        var result = new List<string>();
        var current = new StringBuilder();
        bool significant = false;
        foreach (var tok in Tokenize(batch))
        {
            if (tok == ";")
            {
                if (significant) result.Add(current.ToString());
                current.Clear();
                significant = false;
                continue;
            }
            current.Append(tok);
            if (!IsBlank(tok)) significant = true;
        }
        if (significant) result.Add(current.ToString());
        return result;
    }

    /// <summary>The batches of a schema script: the text between lines that are just GO.</summary>
    public static List<string> SplitGo(string script) =>
        Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).ToList();

    /// <summary>One SQL Server statement as SQLite text (a CREATE TABLE may become several statements).</summary>
    public static string Translate(string statement)
    {
        var t = Tokenize(statement);
        int a = NextSignificant(t, 0), b = NextSignificant(t, a + 1);
        if (a < t.Count && b < t.Count && Is(t[a], "CREATE") && Is(t[b], "TABLE")) return CreateTable(t);
        return Top(Convert(t));
    }

    // CONVERT(varchar(10), x, 111) -> strftime('%Y/%m/%d', x);  CONVERT(FLOAT, x) -> CAST(x AS REAL).
    static List<string> Convert(List<string> t)
    {
        var r = new List<string>();
        for (int i = 0; i < t.Count; i++)
        {
            int open = NextSignificant(t, i + 1);
            if (Is(t[i], "CONVERT") && open < t.Count && t[open] == "(")
            {
                int close = Matching(t, open);
                var args = SplitCommas(t, open + 1, close);
                string type = string.Concat(args[0]).Trim();
                string expr = string.Concat(Convert(args[1])).Trim();
                // The target type is not checked in the style-111 form, so CONVERT(varchar(5), x,
                // 111) still gives the whole yyyy/MM/dd date here, where SQL Server would cut it
                // to five characters; any other style or target type throws NotSupportedException
                // instead of converting.
                if (args.Count == 3 && string.Concat(args[2]).Trim() == "111")
                    r.Add($"strftime('%Y/%m/%d', {expr})");
                else if (args.Count == 2 && Is(type, "FLOAT"))
                    r.Add($"CAST({expr} AS REAL)");
                else
                    throw new NotSupportedException("CONVERT form not supported: " + string.Concat(t.GetRange(i, close - i + 1)));
                i = close;
            }
            else r.Add(t[i]);
        }
        return r;
    }

    // SELECT TOP n ... -> SELECT ... LIMIT n, at the end of that SELECT (its closing parenthesis or the end).
    static string Top(List<string> t)
    {
        var inserts = new Dictionary<int, string>();
        for (int i = 0; i < t.Count; i++)
        {
            if (!Is(t[i], "SELECT")) continue;
            int top = NextSignificant(t, i + 1), n = NextSignificant(t, top + 1);
            // Only TOP followed by a bare digit literal is rewritten; TOP (n), which SQL Server
            // accepts, is left in the text unchanged.
            if (n >= t.Count || !Is(t[top], "TOP") || !t[n].All(char.IsDigit)) continue;
            string limit = " LIMIT " + t[n];
            t[top] = t[n] = "";
            int end = t.Count, depth = 0;
            for (int j = n + 1; j < t.Count; j++)
            {
                if (t[j] == "(") depth++;
                else if (t[j] == ")" && depth-- == 0) { end = j; break; }
            }
            while (end > n + 1 && (t[end - 1] == "" || IsBlank(t[end - 1]))) end--;
            // A SELECT found later is nested inside, so its LIMIT goes first.
            inserts[end] = limit + (inserts.TryGetValue(end, out var s) ? s : "");
        }
        var sb = new StringBuilder();
        for (int i = 0; i <= t.Count; i++)
        {
            if (inserts.TryGetValue(i, out var s)) sb.Append(s);
            if (i < t.Count) sb.Append(t[i]);
        }
        return sb.ToString();
    }

    // CREATE TABLE: types without brackets, COLLATE NOCASE on text/guid columns, IDENTITY columns.
    static string CreateTable(List<string> t)
    {
        int open = t.IndexOf("(");
        int close = Matching(t, open);
        string table = string.Concat(t.GetRange(0, open)).Trim();
        string tableName = Bare(t[NextSignificant(t, NextSignificant(t, NextSignificant(t, 0) + 1) + 1)]);
        var triggers = new StringBuilder();
        var items = new List<string>();
        foreach (var item in SplitCommas(t, open + 1, close))
        {
            var words = item.Where(x => !IsBlank(x)).ToList();
            if (words.Count < 2 || new[] { "CONSTRAINT", "PRIMARY", "FOREIGN", "UNIQUE", "CHECK" }.Any(k => Is(words[0], k)))
            {
                items.Add(string.Concat(item).Trim());
                continue;
            }
            string column = words[0], type = Bare(words[1]);
            int k = 2;
            if (k < words.Count && words[k] == "(")
            {
                int end = words.IndexOf(")", k);
                type += string.Concat(words.GetRange(k, end - k + 1));
                k = end + 1;
            }
            var rest = words.Skip(k).ToList();
            int identity = rest.FindIndex(x => Is(x, "IDENTITY"));
            if (identity >= 0)
            {
                // The IDENTITY seed and increment are discarded, so numbering always starts at 1
                // and steps by 1, unlike SQL Server, which uses both arguments.
                int end = rest[identity + 1] == "(" ? rest.IndexOf(")", identity) : identity;
                rest.RemoveRange(identity, end - identity + 1);
                if (rest.Any(x => Is(x, "PRIMARY")))
                {
                    items.Add($"{column} INTEGER PRIMARY KEY AUTOINCREMENT");
                    continue;
                }
                rest.RemoveAll(x => Is(x, "NOT") || Is(x, "NULL"));
                string c = Bare(column);
                // The trigger assigns MAX + 1 at insert time, so after the row with the highest
                // value is deleted that value is handed out again, whereas SQL Server does not
                // reuse identity values after a delete.
                triggers.Append($";\nCREATE TRIGGER [{tableName}_{c}_identity] AFTER INSERT ON [{tableName}] " +
                    $"WHEN NEW.[{c}] IS NULL BEGIN UPDATE [{tableName}] SET [{c}] = " +
                    $"(SELECT IFNULL(MAX([{c}]), 0) + 1 FROM [{tableName}]) WHERE rowid = NEW.rowid; END");
            }
            string collate = NoCaseTypes.Contains(Regex.Replace(type, @"\(.*", "")) ? " COLLATE NOCASE" : "";
            items.Add($"{column} {type}{collate} {string.Join(" ", rest)}".TrimEnd());
        }
        return $"{table} (\n    {string.Join(",\n    ", items)}\n)" + triggers;
    }
}
