/*
 * Splits a backslash-separated string into a chain of Path nodes, each holding one segment and a
 * link to the next. Parse makes the head node, and ParseChild recurses once for each further
 * segment. For example, "a\b\c" yields a, whose child is b, whose child is c.
 */
using System;
using System.Collections.Generic;


namespace BelnoFen.Structs
{
    public class Path
    {
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public Path ChildPath
        {
            get { return childPath; }
            set { childPath = value; }
        }
        private string name = string.Empty;
        private Path childPath = null;

    }

    public class PathParser
    {
        public static Path Parse(string pathStr)
        {

            int idx = pathStr.IndexOf("\\");
            Path p = new Path();

            if (idx > 0)
            {
                p.Name = pathStr.Substring(0, idx);
                pathStr = pathStr.Remove(0, idx + 1);

                ParseChild(p, pathStr);
            }
            else
            {
                p.Name = pathStr;
            }

            return p;

        }
        private static void ParseChild(Path parent, string pathStr)
        {

            int idx = pathStr.IndexOf("\\");
            parent.ChildPath = new Path();
            // A separator at the start of the remainder is not split. A trailing separator leaves
            // a last child with an empty name, so "a\" gives a followed by an empty node.
            if (idx > 0)
            {
                parent.ChildPath.Name = pathStr.Substring(0, idx);
                pathStr = pathStr.Remove(0, idx + 1);

                ParseChild(parent.ChildPath, pathStr);
            }
            else
            {
                parent.ChildPath.Name = pathStr;
            }

        }
    }
}
