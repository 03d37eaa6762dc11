// Stand-in for Mono.Android's Java.Lang, Java.IO and Org.Xml.Sax: the members the Droid head calls.
using System;
using System.IO;

namespace Java.Lang
{
    public class Object
    {
    }

    public sealed class String : Object
    {
    }

    public interface ICharSequence
    {
        int Length();
        char CharAt(int index);
        ICharSequence SubSequenceFormatted(int start, int end);
    }

    public sealed class Character : Object
    {
        /// <summary>
        /// Java counts the no-break spaces as text, not white space.
        /// </summary>
        public static bool IsWhitespace(char ch) =>
            char.IsWhiteSpace(ch) && ch != '\u00A0' && ch != '\u2007' && ch != '\u202F';
    }

    public sealed class Class : Object
    {
        Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }

        public static Class FromType(Type type) => new Class(type);
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            AbsolutePath = Path.GetFullPath(pathname);
        }

        public string AbsolutePath { get; }

        public bool SetReadable(bool readable) => true;
    }
}

namespace Org.Xml.Sax
{
    public interface IXMLReader
    {
    }
}
