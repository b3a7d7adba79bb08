// Stand-in for SQL Server: the module sends T-SQL text through its data gateway; this
// translator rewrites what PostgreSQL cannot run as written (TOP n, OUTER/CROSS APPLY,
// IF EXISTS ... ELSE, BEGIN ... END, EXEC and bare procedure calls, WITH without RECURSIVE,
// CONVERT(type, x), a digit run into a keyword, comparisons that rely on trailing blanks
// being ignored, case-insensitive LIKE) so that the given SQL stays as the code writes it.
using System;
using System.Collections.Generic;
using System.Text;

namespace TSqlOnPostgres
{
    public static class TSqlTranslator
    {
        enum Kind { Space, Word, Number, Text, Symbol }

        class Token
        {
            public Kind Kind;
            public string Value;
            public Token(Kind k, string v) { Kind = k; Value = v; }
            public bool Is(string word) { return Kind == Kind.Word && string.Equals(Value, word, StringComparison.OrdinalIgnoreCase); }
            public override string ToString() { return Value; }
        }

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "WITH", "INSERT", "UPDATE", "DELETE", "IF", "ELSE", "BEGIN", "END", "EXEC", "EXECUTE",
            "SET", "DECLARE", "CREATE", "DROP", "ALTER", "TRUNCATE", "VALUES"
        };

        /// <summary>Rewrites one T-SQL batch (one or more statements) into PostgreSQL.</summary>
        public static string Translate(string sql)
        {
            if (string.IsNullOrWhiteSpace(sql)) return sql;
            List<Token> tokens = Tokenize(sql);
            int pos = 0;
            List<object> nodes = ParseList(tokens, ref pos, false);
            bool procedural = nodes.Exists(n => !(n is List<Token>));
            var sb = new StringBuilder();
            if (procedural)
            {
                // Any IF, ELSE or BEGIN ... END in the batch wraps the whole batch in one DO
                // block, which returns no rows, whereas SQL Server still returns the result of
                // each SELECT in such a batch to the caller.
                sb.Append("DO $tsql$ BEGIN ");
                EmitProcedural(nodes, sb);
                sb.Append(" END $tsql$");
            }
            else
            {
                foreach (List<Token> stmt in nodes)
                {
                    if (sb.Length > 0) sb.Append(";\n");
                    sb.Append(EmitStatement(stmt));
                }
            }
            return sb.ToString();
        }

        #region Tokens

        static List<Token> Tokenize(string s)
        {
            var list = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Token(Kind.Space, s.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    list.Add(new Token(Kind.Space, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\'' && (i == 0 || !IsWordChar(s[i - 1]))))
                {
                    if (c != '\'') { i++; start = i; }
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') { i += 2; continue; }
                        if (s[i] == '\'') { i++; break; }
                        i++;
                    }
                    list.Add(new Token(Kind.Text, s.Substring(start, i - start)));
                }
                else if (char.IsDigit(c))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || (s[i] == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))) i++;
                    list.Add(new Token(Kind.Number, s.Substring(start, i - start)));
                    // A digit run written straight into a keyword ("3ORDER BY") is two tokens.
                    if (i < s.Length && IsWordStart(s[i])) list.Add(new Token(Kind.Space, " "));
                }
                else if (IsWordStart(c))
                {
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    list.Add(new Token(Kind.Word, s.Substring(start, i - start)));
                }
                else if (c == '[')
                {
                    while (i < s.Length && s[i] != ']') i++;
                    i = Math.Min(i + 1, s.Length);
                    // The name ends at the first ], so a doubled ]], which SQL Server reads as one
                    // ] inside the name, is not kept; a " inside the brackets is copied unescaped.
                    list.Add(new Token(Kind.Word, "\"" + s.Substring(start + 1, i - start - 2) + "\""));
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "!=" || two == "<>" || two == "<=" || two == ">=") { list.Add(new Token(Kind.Symbol, two)); i += 2; }
                    else { list.Add(new Token(Kind.Symbol, c.ToString())); i++; }
                }
            }
            return list;
        }

        static bool IsWordStart(char c) { return char.IsLetter(c) || c == '_' || c == '@' || c == '#'; }
        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$'; }

        static int NextSignificant(List<Token> t, int i)
        {
            while (i < t.Count && t[i].Kind == Kind.Space) i++;
            return i;
        }

        static int PrevSignificant(List<Token> t, int i)
        {
            i--;
            while (i >= 0 && t[i].Kind == Kind.Space) i--;
            return i;
        }

        #endregion

        #region Statements

        // A node is a List<Token> (one statement), an IfNode or a List<object> (BEGIN ... END).
        class IfNode
        {
            public List<Token> Condition = new List<Token>();
            public List<object> Then = new List<object>();
            public List<object> Else;
        }

        static List<object> ParseList(List<Token> t, ref int pos, bool untilEnd)
        {
            var nodes = new List<object>();
            while (true)
            {
                pos = NextSignificant(t, pos);
                while (pos < t.Count && t[pos].Value == ";") pos = NextSignificant(t, pos + 1);
                if (pos >= t.Count) break;
                if (untilEnd && t[pos].Is("END")) { pos++; break; }
                if (t[pos].Is("ELSE")) break;
                nodes.Add(ParseOne(t, ref pos));
            }
            return nodes;
        }

        static object ParseOne(List<Token> t, ref int pos)
        {
            pos = NextSignificant(t, pos);
            if (t[pos].Is("BEGIN"))
            {
                pos++;
                return ParseList(t, ref pos, true);
            }
            if (t[pos].Is("IF"))
            {
                var node = new IfNode();
                pos++;
                int depth = 0;
                while (pos < t.Count)
                {
                    Token k = t[pos];
                    if (k.Value == "(") depth++;
                    else if (k.Value == ")") depth--;
                    else if (depth == 0 && k.Kind == Kind.Word && Keywords.Contains(k.Value) && node.Condition.Exists(x => x.Kind != Kind.Space))
                        break;
                    node.Condition.Add(k);
                    pos++;
                }
                node.Then.Add(ParseOne(t, ref pos));
                int next = NextSignificant(t, pos);
                while (next < t.Count && t[next].Value == ";") next = NextSignificant(t, next + 1);
                if (next < t.Count && t[next].Is("ELSE"))
                {
                    pos = next + 1;
                    node.Else = new List<object> { ParseOne(t, ref pos) };
                }
                return node;
            }
            return ParseStatement(t, ref pos);
        }

        static List<Token> ParseStatement(List<Token> t, ref int pos)
        {
            var stmt = new List<Token>();
            int depth = 0, caseDepth = 0;
            string first = t[pos].Value.ToUpperInvariant();
            bool insertAwaitsRows = first == "INSERT";
            bool cteAwaitsMain = first == "WITH";
            while (pos < t.Count)
            {
                Token k = t[pos];
                if (k.Value == "(") depth++;
                else if (k.Value == ")") depth--;
                else if (depth == 0 && k.Value == ";") break;
                else if (k.Kind == Kind.Word && stmt.Count > 0)
                {
                    string w = k.Value.ToUpperInvariant();
                    if (w == "CASE") caseDepth++;
                    else if (w == "END" && caseDepth > 0) caseDepth--;
                    else if (depth == 0 && caseDepth == 0)
                    {
                        if (w == "ELSE" || w == "END") break;
                        if (w == "VALUES") insertAwaitsRows = false;
                        if (Keywords.Contains(w) && w != "VALUES" && w != "SET" && !(w == "DELETE" && first == "ON"))
                        {
                            int prev = PrevSignificant(t, pos);
                            string p = prev >= 0 ? t[prev].Value.ToUpperInvariant() : "";
                            bool continues = p == "UNION" || p == "ALL" || p == "EXCEPT" || p == "INTERSECT"
                                || (w == "SELECT" && insertAwaitsRows)
                                || (cteAwaitsMain && (w == "SELECT" || w == "INSERT" || w == "UPDATE" || w == "DELETE"));
                            if (!continues) break;
                            if (cteAwaitsMain) cteAwaitsMain = false;
                            if (w == "SELECT") insertAwaitsRows = false;
                        }
                    }
                }
                stmt.Add(k);
                pos++;
            }
            return stmt;
        }

        static void EmitProcedural(List<object> nodes, StringBuilder sb)
        {
            foreach (object n in nodes)
            {
                var stmt = n as List<Token>;
                var cond = n as IfNode;
                if (stmt != null)
                {
                    string text = EmitStatement(stmt);
                    // Inside the DO block a SELECT becomes PERFORM, so its rows are thrown away
                    // instead of being returned as SQL Server returns them.
                    if (stmt.Count > 0 && stmt[NextSignificant(stmt, 0)].Is("SELECT")) text = "PERFORM " + text.TrimStart().Substring(6);
                    sb.Append(text).Append("; ");
                }
                else if (cond != null)
                {
                    sb.Append("IF ").Append(EmitStatement(cond.Condition, true)).Append(" THEN ");
                    EmitProcedural(cond.Then, sb);
                    if (cond.Else != null)
                    {
                        sb.Append("ELSE ");
                        EmitProcedural(cond.Else, sb);
                    }
                    sb.Append("END IF; ");
                }
                else
                {
                    EmitProcedural((List<object>)n, sb);
                }
            }
        }

        #endregion

        #region Rewrites of one statement

        static string EmitStatement(List<Token> stmt, bool rbCondition = false)
        {
            var t = new List<Token>(stmt);
            if (!rbCondition) RewriteProcedureCall(t);
            RewriteConvert(t);
            RewriteApply(t);
            RewriteTop(t);
            RewriteWords(t);
            var sb = new StringBuilder();
            foreach (Token k in t) sb.Append(k.Value);
            return sb.ToString().Trim();
        }

        // EXEC name a, b  /  name a, b   ->   SELECT * FROM name(a, b)
        static void RewriteProcedureCall(List<Token> t)
        {
            int i = NextSignificant(t, 0);
            if (i >= t.Count) return;
            if (t[i].Is("EXEC") || t[i].Is("EXECUTE"))
            {
                t.RemoveAt(i);
                i = NextSignificant(t, i);
            }
            else if (t[i].Kind != Kind.Word || Keywords.Contains(t[i].Value) || t[i].Is("ON"))
            {
                return;
            }
            if (i >= t.Count || t[i].Kind != Kind.Word) return;
            int argStart = i + 1;
            t.Insert(i, new Token(Kind.Word, "SELECT * FROM "));
            argStart++;
            int end = t.Count;
            while (end > argStart && t[end - 1].Kind == Kind.Space) end--;
            t.Insert(end, new Token(Kind.Symbol, ")"));
            t.Insert(argStart, new Token(Kind.Symbol, "("));
        }

        // CONVERT(type, expr[, style]) -> CAST(expr AS type)
        static void RewriteConvert(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("CONVERT")) continue;
                int open = NextSignificant(t, i + 1);
                if (open >= t.Count || t[open].Value != "(") continue;
                int depth = 0, comma = -1, comma2 = -1, close = -1;
                for (int j = open; j < t.Count; j++)
                {
                    if (t[j].Value == "(") depth++;
                    else if (t[j].Value == ")") { depth--; if (depth == 0) { close = j; break; } }
                    else if (t[j].Value == "," && depth == 1) { if (comma < 0) comma = j; else if (comma2 < 0) comma2 = j; }
                }
                if (comma < 0 || close < 0) continue;
                var type = t.GetRange(open + 1, comma - open - 1);
                // A third style argument is dropped, so CONVERT(varchar, someDate, style) gives
                // PostgreSQL's default text form, not the format SQL Server picks from the style
                // number.
                int exprEnd = comma2 > 0 ? comma2 : close;
                var expr = t.GetRange(comma + 1, exprEnd - comma - 1);
                var repl = new List<Token> { new Token(Kind.Word, "CAST"), new Token(Kind.Symbol, "(") };
                repl.AddRange(expr);
                repl.Add(new Token(Kind.Word, " AS "));
                repl.AddRange(type);
                repl.Add(new Token(Kind.Symbol, ")"));
                t.RemoveRange(i, close - i + 1);
                t.InsertRange(i, repl);
            }
        }

        // OUTER APPLY (sub) alias -> LEFT JOIN LATERAL (sub) alias ON TRUE; CROSS APPLY -> CROSS JOIN LATERAL
        static void RewriteApply(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!(t[i].Is("OUTER") || t[i].Is("CROSS"))) continue;
                int apply = NextSignificant(t, i + 1);
                if (apply >= t.Count || !t[apply].Is("APPLY")) continue;
                bool outer = t[i].Is("OUTER");
                t.RemoveRange(i, apply - i + 1);
                t.Insert(i, new Token(Kind.Word, outer ? "LEFT JOIN LATERAL" : "CROSS JOIN LATERAL"));
                if (!outer) continue;
                int open = NextSignificant(t, i + 1);
                if (open >= t.Count || t[open].Value != "(") continue;
                int depth = 0, close = -1;
                for (int j = open; j < t.Count; j++)
                {
                    if (t[j].Value == "(") depth++;
                    else if (t[j].Value == ")") { depth--; if (depth == 0) { close = j; break; } }
                }
                if (close < 0) continue;
                int alias = NextSignificant(t, close + 1);
                if (alias < t.Count && t[alias].Is("AS")) alias = NextSignificant(t, alias + 1);
                int after = alias < t.Count && t[alias].Kind == Kind.Word && !Keywords.Contains(t[alias].Value) ? alias + 1 : close + 1;
                t.Insert(after, new Token(Kind.Word, " ON TRUE "));
            }
        }

        // SELECT [DISTINCT] TOP n ... -> SELECT [DISTINCT] ... LIMIT n, at the end of that SELECT's scope
        static void RewriteTop(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("TOP")) continue;
                int prev = PrevSignificant(t, i);
                if (prev < 0 || !(t[prev].Is("SELECT") || t[prev].Is("DISTINCT"))) continue;
                int n = NextSignificant(t, i + 1);
                string count;
                int last;
                if (n < t.Count && t[n].Value == "(")
                {
                    int close = NextSignificant(t, NextSignificant(t, n + 1) + 1);
                    // TOP (n) takes only the single token after the parenthesis. An expression
                    // such as TOP (@n + 1), TOP n PERCENT or WITH TIES is therefore not carried
                    // over as SQL Server reads it.
                    count = t[NextSignificant(t, n + 1)].Value;
                    last = close;
                }
                else
                {
                    count = t[n].Value;
                    last = n;
                }
                t.RemoveRange(i, last - i + 1);
                int depth = 0, end = t.Count;
                for (int j = i; j < t.Count; j++)
                {
                    if (t[j].Value == "(") depth++;
                    else if (t[j].Value == ")") { if (depth == 0) { end = j; break; } depth--; }
                    else if (depth == 0 && (t[j].Is("UNION") || t[j].Is("EXCEPT") || t[j].Is("INTERSECT"))) { end = j; break; }
                }
                t.Insert(end, new Token(Kind.Word, " LIMIT " + count + " "));
            }
        }

        // WITH -> WITH RECURSIVE; LIKE -> ILIKE (SQL Server compares case-insensitively);
        // 'text  ' compared with = loses its trailing blanks (SQL Server ignores them).
        static void RewriteWords(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                // Only LIKE is made case-insensitive. =, <> and ORDER BY keep PostgreSQL's
                // case-sensitive comparison, while SQL Server under its usual case-insensitive
                // collation ignores case there too.
                Token k = t[i];
                if (k.Is("WITH") && NextSignificant(t, 0) == i && !t[NextSignificant(t, i + 1)].Is("RECURSIVE"))
                    k.Value = "WITH RECURSIVE";
                else if (k.Is("LIKE"))
                    k.Value = "ILIKE";
                else if (k.Kind == Kind.Text && k.Value.EndsWith(" '"))
                {
                    int prev = PrevSignificant(t, i), next = NextSignificant(t, i + 1);
                    // Blanks are trimmed only from a literal beside =, != or <>. A column value
                    // with trailing blanks, or a literal compared with <, >, <=, >= or IN, keeps
                    // them, whereas SQL Server ignores trailing blanks in those comparisons.
                    bool compared = (prev >= 0 && (t[prev].Value == "=" || t[prev].Value == "!=" || t[prev].Value == "<>"))
                        || (next < t.Count && (t[next].Value == "=" || t[next].Value == "!=" || t[next].Value == "<>"));
                    if (compared) k.Value = k.Value.Substring(0, k.Value.Length - 1).TrimEnd(' ') + "'";
                }
            }
        }

        #endregion
    }
}
