/*
 * Wraps the Word Documents collection object, so callers get interface-typed Document wrappers
 * instead of raw COM objects. Index and name lookups go through the base container's GetByIndex
 * and GetByName. Both Add overloads call the collection's own Add method through DynamicLink late
 * binding. Every Document created here carries the application parent passed in at construction,
 * so a document can reach back to its application.
 */
using System;
using System.Collections;
using System.Reflection;
using System.IO;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Коллекция Word.Documents
	/// </summary>
	internal class Documents : BaseObjectContainer, Interfaces.IDocuments
	{		
		private Object missing = System.Reflection.Missing.Value;
		private Interfaces.IApplication parent;
		
		public Documents(object documents, Interfaces.IApplication parent) : base(documents)
		{
			this.parent = parent;
		}
		
		/// <summary>
		/// Возвращает позволяет получить объект Document из коллекции Document по имени и положению
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Interfaces.IDocument this[int index]
		{
			get { return new Document(GetByIndex(index), parent); }
		}
		public Interfaces.IDocument this[string name]
		{
			get { return new Document(GetByName(name), parent); }
		}
		/// <summary>
		/// Позволяет создать документ из шаблона, используемого по умолчанию или из указанного шаблона, или документ, основанный на существующем документе. 
		/// В случае если документ из указанного шаблона не найден - возвращает пустой документ
		/// </summary>
		/// <param name="Template"></param>
		/// <returns></returns>
		public  Interfaces.IDocument Add(string template)
		{
            // The path is checked locally before Word is called, so a missing template fails with
            // FileNotFoundException rather than a COM error from inside Word.
            if (!File.Exists(template))                         
                throw new FileNotFoundException("Не удалось найти файл по адресу", template);

			return new Document(DynamicLink.InvokeMethod(this.list, "Add", new object[] { template }), parent);
		}
		public Interfaces.IDocument Add()
		{
			// A null argument array calls Add with no arguments, so Word creates the document from
			// its default template.
			return new Document(DynamicLink.InvokeMethod(this.list, "Add",null), parent);
		}


		#region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }
		#endregion
	}
}
