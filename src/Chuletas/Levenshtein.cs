using System;

namespace Chuletas
{
    /// <summary>Edit distance between texts.</summary>
    internal static class Levenshtein
    {
        /// <summary>
        /// How alike two texts are, from 0 (nothing in common) to 1 (equal): one minus the edit
        /// distance divided by the length of the longer text. Null counts as empty.
        /// </summary>
        public static float GetSimilarity(string a, string b)
        {
            a = a ?? string.Empty;
            b = b ?? string.Empty;
            int longest = Math.Max(a.Length, b.Length);
            if (longest == 0)
            {
                return 1f;
            }
            return 1f - (float)GetDistance(a, b) / longest;
        }

        private static int GetDistance(string a, string b)
        {
            var previous = new int[b.Length + 1];
            var current = new int[b.Length + 1];
            for (int j = 0; j <= b.Length; j++)
            {
                previous[j] = j;
            }
            for (int i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                int[] swap = previous;
                previous = current;
                current = swap;
            }
            return previous[b.Length];
        }
    }
}
