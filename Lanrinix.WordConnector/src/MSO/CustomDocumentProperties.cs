/*
 * Wraps a Word document's custom properties collection and lets callers enumerate it as
 * DocumentProperty objects. Enumeration uses a nested enumerator that walks positions by calling
 * this class's own int indexer. Each step is therefore a late-bound GetByIndex on the COM
 * collection. Add calls the collection's Add directly through reflection and wraps the new
 * property.
 */
using System.Collections.Generic;
using Lanrinix.Utils;
using System.Reflection;

namespace Lanrinix.WordConnector.MSO
{
    class CustomDocumentProperties : BaseObjectContainer, Interfaces.IDocumentProperties
    {
        public CustomDocumentProperties(object properties) : base(properties) { }



        private class PropertyEnumerator : IEnumerator<DocumentProperty>
        {
            private CustomDocumentProperties wordDocumentProperties;
            /// <summary>
            /// Starts before the first element, as IEnumerator requires; the first MoveNext sets it
            /// to 0.
            /// </summary>
            private int position = -1;

            #region IEnumerator<DocumentProperty> Members

            public PropertyEnumerator(CustomDocumentProperties wordDocumentProperties)
            {
                this.wordDocumentProperties = wordDocumentProperties;
            }

            public DocumentProperty Current
            {
                get { return (DocumentProperty)wordDocumentProperties[position + 1]; }
            }
            public void Dispose()
            {
                // Dropping the reference makes any later Current or MoveNext throw
                // NullReferenceException.
                wordDocumentProperties = null;
            }

            object System.Collections.IEnumerator.Current
            {
                get { return wordDocumentProperties[position + 1]; }
            }

            public bool MoveNext()
            {
                position++;
                // Count is read from the collection on every step, so with 3 properties MoveNext
                // returns true for positions 0, 1 and 2 and false at 3.
                return position < wordDocumentProperties.Count;
            }

            public void Reset()
            {
                position = -1;
            }

            #endregion
        }
        #region IDocumentProperties Members

        #region IEnumerable<DocumentProperty> Members

        public IEnumerator<DocumentProperty> GetEnumerator()
        {
            // Each call creates an independent enumerator positioned before the first property.
            return new PropertyEnumerator(this);
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new PropertyEnumerator(this);
        }

        #endregion
        #endregion

        #region IDocumentProperties Members

        public Interfaces.IDocumentProperty Add(string name, bool linkToContent, object type, object value, object linkSource)
        {
            // Arguments follow the order of Word's CustomDocumentProperties.Add: name,
            // LinkToContent, Type, Value, LinkSource.
            object documentProperty = this.list.GetType().InvokeMember("Add",
                System.Reflection.BindingFlags.InvokeMethod,
                null, list, new object[]{name, linkToContent, type,
            value, linkSource});
            return new DocumentProperty(documentProperty);
        }

        public Interfaces.IDocumentProperty this[int index]
        {
            get { return new DocumentProperty(GetByIndex(index)); }
        }

        #endregion
    }
}
