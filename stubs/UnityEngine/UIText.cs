// Plain stand-in for Unity's text measuring: TextGenerator, TextGenerationSettings, TextAnchor and
// the wrap modes. Widths are real but plain: every character advances half the font size.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter,
        LowerLeft,
        LowerCenter
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public bool richText;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
    }

    public sealed class TextGenerator
    {
        // Advance of one character as a share of the font size; a line is one font size high.
        const float CharacterAdvance = 0.5f;

        static readonly Regex RichTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        // Width of the longest line, without wrapping.
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            float widest = 0f;
            foreach (string line in Lines(str, settings))
            {
                widest = Mathf.Max(widest, LineWidth(line, settings));
            }
            return widest;
        }

        // Height of all lines; with Wrap and a width in generationExtents, long lines wrap at
        // spaces.
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            float width = settings.generationExtents.x;
            bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && width > 0f;
            int count = 0;
            foreach (string line in Lines(str, settings))
            {
                count += wrap ? WrappedLineCount(line, width, settings) : 1;
            }
            return count * settings.fontSize;
        }

        static IEnumerable<string> Lines(string str, TextGenerationSettings settings)
        {
            string shown = str ?? "";
            if (settings.richText) shown = RichTextTag.Replace(shown, "");
            return shown.Split('\n');
        }

        static float LineWidth(string line, TextGenerationSettings settings)
        {
            return line.Length * settings.fontSize * CharacterAdvance;
        }

        static int WrappedLineCount(string line, float width, TextGenerationSettings settings)
        {
            int count = 1;
            string current = "";
            foreach (string word in line.Split(' '))
            {
                string joined = current.Length == 0 ? word : current + " " + word;
                if (current.Length > 0 && LineWidth(joined, settings) > width)
                {
                    count++;
                    current = word;
                }
                else
                {
                    current = joined;
                }
            }
            return count;
        }
    }
}
