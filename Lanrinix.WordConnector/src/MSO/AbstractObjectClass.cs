/*
 * Base for the Word-side wrappers. It holds one late-bound automation object, and the settable
 * Object property lets a wrapper such as Range point itself at a different object after it is
 * built.
 */
namespace Lanrinix.WordConnector.MSO
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class AbstractObjectClass
    {
        protected object innerObject;

        public AbstractObjectClass(object obj)
        {
            innerObject = obj;
        }

        // Свойство для работы с объектом
        // Так как тип может меняться, 
        // то для обращения к его методам в дальнейшем
        // необходимо к нему обратиться в первую очередь
        // для этого используем следующее свойство
        public object Object
        {
            get { return innerObject; }
            set { innerObject = value; }
        }
    }
}
