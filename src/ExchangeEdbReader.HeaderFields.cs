using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;

namespace MiroVik
{
    public partial class ExchangeEdbReader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExtractSubject(ref string result, string text)
        {
            try
            {
                if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(text))
                {
                    string blockSeparator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13992);

		    string[] blocks = text.Split(new string [] { blockSeparator }, StringSplitOptions.None);

                    if (blocks.Length >= 1)
                    {
                        bool found = false;

                        foreach (string block in blocks)
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                break;
                            }

                            if (block.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874)) && block.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(900)))
                            {
				string lineSeparator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14004);

                                string[] lines = block.Split(new string[] { lineSeparator }, StringSplitOptions.None);

                                string cleanedBlock = block.ToString();

                                RemoveLastCharacter(ref cleanedBlock, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));

                                foreach (string line in lines)
                                {
                                    if (!line.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12810)))
                                    {

                                        string candidate = line;

                                        int markerIndex = candidate.IndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874));

                                        if (markerIndex > 0)
                                        {
                                            string head = candidate.Substring(0, markerIndex);

                                            if (head.Length > 4)
                                            {
                                                if (head.Substring(head.Length - 2, 2).Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14012)) || head.Substring(head.Length - 2, 2).Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018)))
                                                {
                                                    candidate = head.Substring(0, head.Length - 2);

                                                    candidate += CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018);
                                                }
                                            }
                                        }

                                        if (!candidate.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874)) || !candidate.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(900)))
                                        {
                                            if (!string.IsNullOrEmpty(result))
                                            {
                                                break;
                                            }

                                            string value = candidate;

                                            string remainder = candidate;

                                            value = value.Trim(new char[] { '�' });

                                            while (true)
                                            {
                                                remainder = remainder.Trim(new char[] { '�' });

                                                string separator = FindSeparator(remainder, true);

                                                if (string.IsNullOrEmpty(separator))
                                                {
                                                    separator = FindSeparator(remainder, false);
                                                }

                                                if (string.IsNullOrEmpty(separator))
                                                {
                                                    break;
                                                }

                                                string[] parts = remainder.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);

                                                remainder = parts[parts.Length - 1];

                                                if (separator == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14024))
                                                {
                                                    remainder = remainder.Substring(1);
                                                }

                                                value = remainder;

                                                if (candidate.EndsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018)))
                                                {
                                                    if (!remainder.EndsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018)))
                                                    {
                                                        remainder += CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018);
                                                    }

                                                    if (!value.EndsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018)))
                                                    {
                                                        value += CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018);
                                                    }
                                                }
                                            }

                                            RemoveLastCharacter(ref value, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));

                                            if (!string.IsNullOrEmpty(value) && value.Length > 4 && !remainder.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11334)))
                                            {

                                                int endIndex  = value.LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018));

                                                string prefix = "";

                                                if (endIndex > 0)
                                                {
                                                    prefix = value.Substring(0, endIndex);

                                                    RemoveLastCharacter(ref prefix, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));
                                                }

                                                if (endIndex > 0 && prefix.Length > 2)
                                                {

                                                    result = value.Substring(0, endIndex);

                                                    result = result.Trim(new char[] { '=' });

                                                    found = true;

                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RemoveLastCharacter(ref string text, List<string> tokens, string replacement, string keptToken)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    text = text.Replace('\b', ' ').Replace("\0", " ").Replace('\t', ' ').Replace('\r', ' ').Replace('\a', ' ').Replace('\v', ' ').Replace('\u0002', ' ').Replace('/', ' ').Replace('\u0003', ' ').Replace('(', ' ').Replace(')', ' ').Replace('\u0014', ' ').Replace('\u001b', ' ').Replace('\u0010', ' ').Replace('\u0012', ' ').Replace('\u0015', ' ').Replace('\u0019', ' ').Replace('\u0004', ' ').Replace('\u0011', ' ').Replace('\u0016', ' ').Replace('\u000f', ' ').Replace('\u0019', ' ').Replace('\u000e', ' ').Replace('\u0012', ' ').Replace('\u0013', ' ');

                    if (tokens.Count > 0)
                    {
                        for (int i = 0; i < tokens.Count - 1; i++)
                        {
                            try
                            {
                                if (tokens[i] != keptToken && tokens[i] != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516))
                                {
                                    text = text.Replace(tokens[i], replacement);
                                }
                            }
                            catch
                            {

                            }
                        }
                    }

                    text = text.Trim();
                }
            }
            catch
            {
            
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExtractFromOrSubject(ref string result, string text, string mode)
        {
            result = "";

            string normalized = string.Empty;

            try
            {

                normalized = ReplaceText(new StringBuilder(text, text.Length * 2), CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6404), "");

                string[] lineArray = normalized.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);

                List < string > lines = new List<string>(lineArray);

                int lineNumber = 0;

                int firstLine = 0;

                int lastLine = 0;

                if (mode == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13782))
                {
                    firstLine = 2;
                    lastLine = 4;
                }
                else if (mode == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13794))
                {
                    firstLine = 3;

                    if (lines.Count > 6)
                    {
                        firstLine = 4;
                    }

                    lastLine = lines.Count;
                }


                foreach (string line in lines.ToArray())
                {
                    lineNumber++;

                    if (lineNumber > firstLine)
                    {
                        if (lineNumber > lastLine)
                        {
                            break;
                        }

                        string current = string.Empty;

                        string candidate = string.Empty;

                        current = line;

                        if (!current.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12810)))
                        {
                            string[] words = current.Split(EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.h3EZRXGNPP, StringSplitOptions.RemoveEmptyEntries);

                            foreach (string word in words)
                            {

                                if (!word.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874)) && !word.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(900)) || mode == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13782))
                                {
                                    candidate = word;

                                    RemoveLastCharacter(ref candidate, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));

                                    candidate = candidate.Trim();

                                    candidate = candidate.TrimEnd(new char[] { 'H' });

                                    int qIndex = candidate.IndexOf('Q');

                                    if (qIndex > 3)
                                    {
                                        candidate = candidate.Substring(0, qIndex);

                                        if (candidate.Length > 2)
                                        {
                                            result = candidate;

                                            result = result.Trim(new char[] { '=', '%', '$', '#', '@', '!', '^', '(', ')', '-', '_', '+', ':', ';', ',', '.', '?', '/', '\\' });

                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(result))
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FindSeparator(string text, bool useTokens)
        {

            string separator = "";

            string match = "";

            try
            {

                if (string.IsNullOrEmpty(separator))
                {
                    if (!useTokens)
                    {
                        if (EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.fdGZX45dPU(text, EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.h3EZRXGNPP, ref match))
                        {
                            separator = match;
                        }
                    }
                }

                if (useTokens)
                {

                    foreach (string token in RemovableTokens)
                    {
                        if (!string.IsNullOrEmpty(token.Trim()))
                        {
                            if (text.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14012) + token))
                            {
                                separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14012) + token;
                            }

                            if (!string.IsNullOrEmpty(separator))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(separator))
                    {
                        if (text.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14024)))
                        {
                            separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14024);
                        }
                        else if (text.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14034)))
                        {
                            separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14034);
                        }
                        else if (text.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14044)))
                        {
                            separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14044);
                        }
                        else if (text.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14054)))
                        {
                            separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14054);
                        }
                        else if (text.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14062)))
                        {
                            separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14062);
                        }
                        else if (text.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14070)))
                        {
                            separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14070);
                        }
                    }
                }

                if (string.IsNullOrEmpty(separator))
                {
                    if (EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.fdGZX45dPU(text, EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.h3EZRXGNPP, ref match))
                    {
                        separator = match;
                    }
                }

                return separator;

            }
            catch
            {
                return separator;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExtractFrom(ref string result, string text)
        {
            try
            {
                if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(text))
                {
                    string blockSeparator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13992);

		    string[] blocks = text.Split(new string[] { blockSeparator }, StringSplitOptions.None);

                    if (blocks.Length >= 1)
                    {
                        bool found = false;

                        foreach (string block in blocks)
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                break;
                            }

                            if (block.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874)) && block.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(900)))
                            {
				string lineSeparator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14078);

                                string[] lines = block.Split(new string[] { lineSeparator }, StringSplitOptions.None);

                                string cleanedBlock = block.ToString();

                                RemoveLastCharacter(ref cleanedBlock, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));

                                foreach (string line in lines)
                                {
                                    if (!line.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12810)) && line.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874)) && line.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(900)))
                                    {
                                        if (!string.IsNullOrEmpty(result))
                                        {
                                            break;
                                        }

                                        string candidate = line;

                                        int markerIndex = candidate.LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(900));

                                        if (markerIndex > 0)
                                        {
                                            candidate = candidate.Substring(markerIndex + 1);
                                        }

                                        string remainder = candidate;

                                        while (true)
                                        {

                                            string separator = FindSeparator(remainder, true);

                                            if (string.IsNullOrEmpty(separator))
                                            {
                                                separator = FindSeparator(remainder, false);
                                            }

                                            if (string.IsNullOrEmpty(separator))
                                            {
                                                break;
                                            }

                                            string[] parts = remainder.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);

                                            remainder = parts[parts.Length - 1];

                                            candidate = remainder;


                                        }

                                        RemoveLastCharacter(ref candidate, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));

                                        if (!string.IsNullOrEmpty(candidate) && candidate.Length > 4)
                                        {

                                            int endIndex = candidate.LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018));

                                            string prefix = "";

                                            if (endIndex > 0)
                                            {
                                                prefix = candidate.Substring(0, endIndex);

                                                RemoveLastCharacter(ref prefix, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));
                                            }

                                            if (endIndex > 0 && prefix.Length > 2 && !candidate.StartsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14018)))
                                            {

                                                result = candidate.Substring(0, endIndex);

                                                string[] segments = result.Split(new string[] { CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(28), CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14090), CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(10), CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(22), CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11208) }, StringSplitOptions.RemoveEmptyEntries);

                                                if (segments[segments.Length - 1].Length > 2)
                                                {
                                                    result = segments[segments.Length - 1];

                                                    found = true;

                                                    break;
                                                }

                                            }
                                        }
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EKWqAKXp8j(ref string result, string text)
        {
            try
            {
                if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(text))
                {
                    string separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14012);

		    string[] parts = text.Split(new string[] { separator }, StringSplitOptions.None);

                    if (parts.Length >= 1)
                    {

                        string fallback = "";

                        int index = 0;

                        foreach (string part in parts)
                        {
                            index++;

                            if (index > 2)
                            {
                                string cleaned = part.ToString();

                                RemoveLastCharacter(ref cleaned, RemovableTokens, "", CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12016));

                                if (!cleaned.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14096)) && cleaned.Length >= 3)
                                {
                                    if (!result.Contains(cleaned) && cleaned.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)) && cleaned.Substring(0, 1) != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516) && cleaned.Substring(0, 1) != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104))
                                    {
                                        string[] words = cleaned.Split(new string[] { CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(16) }, StringSplitOptions.RemoveEmptyEntries);

                                        foreach (string word in words)
                                        {
                                            if (!string.IsNullOrEmpty(word) && word.Length > 3 && word.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)) && word.Substring(0, 1) != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516) && word.Substring(0, 1) != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104))
                                            {
                                                string value = word;

                                                if (string.IsNullOrEmpty(result))
                                                {
                                                    if (word.Length < 100)
                                                    {

                                                        int cutIndex = value.ToLower().LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14110));

                                                        if (cutIndex > 0)
                                                        {
                                                            value = value.Substring(0, cutIndex);
                                                        }

                                                        result = value.TrimEnd(new char[] { 'Q' });

                                                        if (!result.StartsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)) && !result.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104)) && !result.EndsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)))
                                                        {
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            result = "";
                                                        }
                                                    }
                                                }
                                                else
                                                {

                                                    if (word.Length < 100)
                                                    {
                                                        int cutIndex = value.ToLower().LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14110));

                                                        if (cutIndex > 0)
                                                        {
                                                            value = value.Substring(0, cutIndex);
                                                        }

                                                        result = result + CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(7936) + value.TrimEnd(new char[] { 'Q' });

                                                        if (!result.StartsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)) && !result.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104)) && !result.EndsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)))
                                                        {
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            result = "";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (!result.Contains(cleaned) && !fallback.Contains(cleaned) && cleaned.Substring(0, 1) != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516) && cleaned.Substring(0, 1) != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104) && cleaned.Length < 100 && !cleaned.StartsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)) && !cleaned.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104)) && !cleaned.EndsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)))
                                    {
                                        fallback = cleaned;
                                    }
                                }
                            }
                        }

                        if (string.IsNullOrEmpty(result))
                        {
                            result = fallback;
                        }
                    }
                }
            }
            catch
            {
                
            }
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
        private string XBrqU7UlwY(string[] fields, ref string[] output, string kind)
        {
            try
            {
		if(fields.Length < 13)
		{
		    return "";
		}

		string secondValue = "";

		string mainValue = "";

		string thirdValue = "";

		string extraValue = "";

		string source = "";

		string firstField = fields[4];

		if(!string.IsNullOrEmpty(fields[fields.Length - 1]))
		{
		    firstField = GetAttachmentStatus(fields[fields.Length - 1]);
		}

		output[0] = firstField;

		output[1] = fields[12];

		output[2] = fields[8];

		output[3] = "";

		output[4] = fields[7];

		output[7] = "";

		output[9] = fields[2];

		output[10] = fields[1];

		output[11] = fields[0];

		output[12] = fields[5];

		output[13] = fields[6];

		if(!string.IsNullOrEmpty(fields[9]))
		{
		    source = fields[9];    
		}

		if(!string.IsNullOrEmpty(source))
		{
		    pyOqqYuE9W(ref secondValue, ref mainValue, ref thirdValue, ref extraValue, source);
		}

		if(string.IsNullOrEmpty(mainValue) && !string.IsNullOrEmpty(fields[11]))
		{
		    source = fields[11];

		    EKWqAKXp8j(ref mainValue, source);
		}

		if(string.IsNullOrEmpty(secondValue) && !string.IsNullOrEmpty(fields[10]))
		{
		    source = fields[10];

		    if(output[4].ToLower().Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13764)))
		    {
			ExtractFromOrSubject(ref secondValue, source, CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13782));
		    }
		    else
		    {
			ExtractFrom(ref secondValue, source);
		    }
		}

		if(string.IsNullOrEmpty(extraValue) && !string.IsNullOrEmpty(fields[10]))
		{
		    source = fields[10];

		    if(output[4].ToLower().Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13764)))
		    {
			ExtractFromOrSubject(ref extraValue, source, CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13794));
		    }
		    else
		    {
			ExtractSubject(ref extraValue, source);
		    }	
		}

		
		if(mainValue.Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11544)))
		{
		    mainValue = "";
		}

		if(mainValue.EndsWith(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516)))
		{
		    mainValue = "";
		}

		if(!string.IsNullOrEmpty(mainValue) && mainValue.Length >= 3)
		{
		    if(mainValue.Substring(0,1) == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104) || mainValue.Substring(1,1) == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104) || mainValue.Substring(0,1) == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516))
		    {
			int index = mainValue.IndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874));

		    	if(index > 0)
			{ 
			    mainValue = mainValue.Substring(index + 1);
			}
			else
			{
			    index = mainValue.LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104));

			    if(index > 0)
			    {
				mainValue = mainValue.Substring(index + 1);
			    }
			}
		    }
		}

		if(!string.IsNullOrEmpty(secondValue) && secondValue.Length >= 3)
		{
		    if(secondValue.Substring(0,1) == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104) || secondValue.Substring(1,1) == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104) || secondValue.Substring(2,1) == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104) || secondValue.Substring(0,1) == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6516))
		    {
			int index = secondValue.IndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874));

		    	if(index > 0)
			{ 
			    secondValue = secondValue.Substring(index);
			}
			else
			{
			    index = secondValue.LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14104));

			    if(index > 0)
			    {
				secondValue = secondValue.Substring(index + 1);
			    }
			}
		    }
		}

		output[5] = "";

		output[6] = secondValue;

		output[8] = extraValue;

		return mainValue;

            }
	    catch
	    {
                return "";
	    }
        }
    }
}
