/*
 * Wraps one Word document property. Name, Value and Type map to late-bound reads and writes of the
 * same name, and Delete removes the property.
 */
namespace Lanrinix.WordConnector.MSO
{
    /// <summary>
    /// Класс для работы с пользовательскими свойствами документа.
    /// Трудность состоит в том, что в SSO собственные свойства документа
    /// и пользовательские хранятся как одно целое
    /// </summary>
    internal class DocumentProperty : AbstractObjectClass, Interfaces.IDocumentProperty
    {
        public DocumentProperty(object property)
            : base(property)
        {
        }

        #region Implementation of Lanrinix.WordConnector.Interfaces.IDocumentProperty
        public string Name
        {
            get { return (string)Utils.DynamicLink.InvokeGetProperty(Object, "Name"); }
            set { Utils.DynamicLink.InvokeSetProperty(Object, "Name", value); }
        }

        public object Value
        {
            // Value comes back as the boxed object, with no conversion.
            get { return Utils.DynamicLink.InvokeGetProperty(Object, "Value"); }
            set { Utils.DynamicLink.InvokeSetProperty(Object, "Value", value); }
        }

        public void Delete()
        {
            Utils.DynamicLink.InvokeMethod(innerObject, "Delete", null);
        }

        public System.Type Type
        {
            // The getter returns the runtime .NET type of the boxed value that the Type read
            // yields. If that value comes back as an int, the result is System.Int32.
            get { return Utils.DynamicLink.InvokeGetProperty(Object, "Type").GetType(); }
            set { Utils.DynamicLink.InvokeSetProperty(Object, "Type", value); }
        }
        #endregion
    }
}
