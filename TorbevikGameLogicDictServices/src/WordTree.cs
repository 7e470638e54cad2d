using System;
using System.Collections.Generic;
using System.IO;

namespace Torbevik.GameLogic.DictServices
{
    /// <summary>
    /// Packs a plain word file (one word a line) into the tree array that Node reads. The file is
    /// named after the list and lies beside this assembly.
    /// </summary>
    internal static class WordTree
    {
        internal static uint[] FromWordFile(string listName)
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(WordTree).Assembly.CodeBase).LocalPath);
            var words = new List<string>();
            foreach (string line in File.ReadLines(Path.Combine(folder, listName + ".txt")))
            {
                string word = line.Trim().ToUpperInvariant();
                if (word.Length > 0)
                {
                    words.Add(word);
                }
            }
            words.Sort(StringComparer.Ordinal);
            return Pack(words);
        }

        /// <summary>
        /// Lays the tree out level by level: the siblings below one prefix stand together in
        /// ascending letter order, the last one flagged, and each entry holds the index of its
        /// first child in the bits above 8 (0 when it has none). The top level starts at 0.
        /// </summary>
        static uint[] Pack(List<string> words)
        {
            var nodes = new List<uint>();
            // Each waiting range is words[first..end) sharing a prefix of length depth, and the
            // entry whose child index is to be set once the range is laid out (-1 for the top).
            var waiting = new Queue<int[]>();
            waiting.Enqueue(new int[] { 0, words.Count, 0, -1 });
            while (waiting.Count > 0)
            {
                int[] range = waiting.Dequeue();
                int first = range[0], end = range[1], depth = range[2];
                if (range[3] >= 0)
                {
                    nodes[range[3]] |= (uint) nodes.Count << 8;
                }
                while (first < end && words[first].Length == depth)
                {
                    first++;
                }
                while (first < end)
                {
                    char letter = words[first][depth];
                    int groupEnd = first;
                    while (groupEnd < end && words[groupEnd][depth] == letter)
                    {
                        groupEnd++;
                    }
                    uint entry = (uint) LetterSet.ToCode(letter);
                    if (words[first].Length == depth + 1)
                    {
                        entry |= 64u;
                    }
                    if (groupEnd == end)
                    {
                        entry |= 32u;
                    }
                    if (words[groupEnd - 1].Length > depth + 1)
                    {
                        waiting.Enqueue(new int[] { first, groupEnd, depth + 1, nodes.Count });
                    }
                    nodes.Add(entry);
                    first = groupEnd;
                }
            }
            return nodes.ToArray();
        }
    }
}
