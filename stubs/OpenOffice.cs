/*
 * Stand-in of the OpenOffice service manager for machines without OpenOffice: a plain in-memory
 * office reached by late binding through the COM activation stand-in. It has only the members the
 * library calls, spelled as it calls them (OpenOffice's bridge ignores case, so a member the code
 * spells two ways is here twice). One office runs per process: every service manager hands out the
 * same Desktop until it is terminated. This file holds the service manager, the Desktop, frames,
 * controllers and windows, the dispatcher, CoreReflection for enum values and the PropertyValue
 * struct; OpenOfficeCalc.cs holds the spreadsheet documents and OpenOfficeWriter.cs the text ones.
 * loadComponentFromURL opens "private:factory/scalc" as a new spreadsheet, "private:factory/swriter"
 * as a new text document, or reads a file: a file whose first line is "[Sheet name]" is a
 * spreadsheet in the plain text form OpenOfficeCalc.cs writes, any other a text document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Stubs.OpenOffice
{
    [ProgId("com.sun.star.ServiceManager")]
    public class ServiceManager : ComObject
    {
        public object createinstance(string name) { return createInstance(name); }

        public object createInstance(string name)
        {
            switch (name)
            {
                case "com.sun.star.frame.Desktop": return Desktop.Current;
                case "com.sun.star.frame.DispatchHelper": return new DispatchHelper();
                case "com.sun.star.reflection.CoreReflection": return new CoreReflection();
                default: throw new COMException("Service not found: " + name);
            }
        }

        public object Bridge_GetStruct(string name)
        {
            if (name == "com.sun.star.beans.PropertyValue") return new PropertyValue();
            throw new COMException("Unknown struct: " + name);
        }
    }

    public class PropertyValue : ComObject
    {
        public string Name { get; set; }
        public object Value { get; set; }

        /// <summary>The value of the named property among args, or null.</summary>
        internal static object Find(object[] args, string name)
        {
            var found = (args ?? new object[0]).OfType<PropertyValue>().FirstOrDefault(p => p.Name == name);
            return found == null ? null : found.Value;
        }
    }

    public class Desktop : ComObject
    {
        private static Desktop current;
        internal readonly List<OfficeDocument> Components = new List<OfficeDocument>();

        public static Desktop Current { get { return current ?? (current = new Desktop()); } }

        public bool Terminated { get; private set; }
        internal OfficeDocument CurrentComponent { get; set; }

        public OfficeDocument loadComponentFromUrl(string url, string target, int flags, object[] args) { return loadComponentFromURL(url, target, flags, args); }

        public OfficeDocument loadComponentFromURL(string url, string target, int flags, object[] args)
        {
            OfficeDocument document;
            if (url == "private:factory/scalc") document = CalcDocument.New();
            else if (url == "private:factory/swriter") document = new WriterDocument();
            else
            {
                string path = FromUrl(url);
                if (!File.Exists(path)) throw new COMException("URL seems to be an unsupported one: " + url);
                var lines = File.ReadAllLines(path);
                if (lines.Length > 0 && lines[0].StartsWith("[") && lines[0].EndsWith("]")) document = CalcDocument.Read(lines);
                else document = WriterDocument.Read(path);
                if (!Convert.ToBoolean(PropertyValue.Find(args, "AsTemplate") ?? false)) document.Url = url;
            }
            document.Frame.Window.Visible = !Convert.ToBoolean(PropertyValue.Find(args, "Hidden") ?? false);
            Components.Add(document);
            CurrentComponent = document;
            return document;
        }

        public OfficeDocument getCurrentComponent() { return CurrentComponent; }

        public Frame getCurrentFrame() { return CurrentComponent?.Frame; }

        public void terminate()
        {
            Terminated = true;
            Components.Clear();
            CurrentComponent = null;
            current = null;
        }

        /// <summary>"file:///C:/a%20b.txt" gives "C:/a b.txt"; "file:////tmp/x" gives "/tmp/x".</summary>
        internal static string FromUrl(string url)
        {
            const string scheme = "file:///";
            if (!url.StartsWith(scheme)) throw new COMException("Not a file URL: " + url);
            return Uri.UnescapeDataString(url.Substring(scheme.Length));
        }
    }

    /// <summary>A document with one view: its controller, frame and container window.</summary>
    public abstract class OfficeDocument : ComObject
    {
        protected OfficeDocument() { Controller = new Controller(this); Frame = new Frame(Controller); }

        public Controller Controller { get; }
        public Frame Frame { get; }
        public string Url { get; internal set; } = "";
        public bool Closed { get; private set; }

        public Controller getCurrentController() { return Controller; }

        public void close(bool deliverOwnership)
        {
            Closed = true;
            Desktop.Current.Components.Remove(this);
            if (Desktop.Current.CurrentComponent == this) Desktop.Current.CurrentComponent = Desktop.Current.Components.LastOrDefault();
        }

        /// <summary>Carries out a dispatched ".uno:" command; an unknown command has no effect.</summary>
        internal abstract void Execute(string command, object[] args);
    }

    public class Controller : ComObject
    {
        internal Controller(OfficeDocument document) { Document = document; }

        public OfficeDocument Document { get; }
        internal Frame Frame { get; set; }
        /// <summary>The cell a spreadsheet view is frozen at, as (column, row).</summary>
        public int[] FrozenAt { get; private set; }
        internal object Selection { get; set; }

        public Frame getFrame() { return Frame; }

        public void freezeAtPosition(int column, int row) { FrozenAt = new[] { column, row }; }
    }

    public class Frame : ComObject
    {
        internal Frame(Controller controller) { Controller = controller; controller.Frame = this; }

        public Controller Controller { get; }
        public ContainerWindow Window { get; } = new ContainerWindow();

        public bool Active { get; private set; }

        public ContainerWindow getContainerWindow() { return Window; }

        /// <summary>Makes this frame the active one and its document the Desktop's current component.</summary>
        public void activate()
        {
            foreach (var other in Desktop.Current.Components) other.Frame.Active = false;
            Active = true;
            Desktop.Current.CurrentComponent = Controller.Document;
        }
    }

    public class ContainerWindow : ComObject
    {
        public bool Visible { get; internal set; } = true;
        public bool Enable { get; set; } = true;

        public void setVisible(bool visible) { Visible = visible; }
    }

    public class DispatchHelper : ComObject
    {
        public object executeDispatch(object frame, string url, string target, int flags, object[] args)
        {
            ((Frame)frame).Controller.Document.Execute(url, args);
            return null;
        }
    }

    /// <summary>Finds the values of the UNO enums the library asks for by name.</summary>
    public class CoreReflection : ComObject
    {
        private static readonly Dictionary<string, string[]> enums = new Dictionary<string, string[]>
        {
            { "com.sun.star.awt.FontSlant", new[] { "NONE", "OBLIQUE", "ITALIC", "DONTKNOW", "REVERSE_OBLIQUE", "REVERSE_ITALIC" } },
            { "com.sun.star.table.CellHoriJustify", new[] { "STANDARD", "LEFT", "CENTER", "RIGHT", "BLOCK", "REPEAT" } },
            { "com.sun.star.table.CellVertJustify", new[] { "STANDARD", "TOP", "CENTER", "BOTTOM" } },
            { "com.sun.star.sheet.CellDeleteMode", new[] { "NONE", "UP", "LEFT", "ROWS", "COLUMNS" } },
            { "com.sun.star.sheet.CellInsertMode", new[] { "NONE", "DOWN", "RIGHT", "ROWS", "COLUMNS" } },
            { "com.sun.star.table.TableOrientation", new[] { "ROWS", "COLUMNS" } },
        };

        public EnumType forName(string name)
        {
            string[] fields;
            if (!enums.TryGetValue(name, out fields)) throw new COMException("Unknown type: " + name);
            return new EnumType(fields);
        }

        public class EnumType : ComObject
        {
            private readonly string[] fields;
            internal EnumType(string[] fields) { this.fields = fields; }

            public EnumField getField(string name)
            {
                int value = Array.IndexOf(fields, name);
                if (value < 0) throw new COMException("Unknown field: " + name);
                return new EnumField(value);
            }
        }

        public class EnumField : ComObject
        {
            private readonly int value;
            internal EnumField(int value) { this.value = value; }

            public object get(object instance) { return value; }
        }
    }
}
