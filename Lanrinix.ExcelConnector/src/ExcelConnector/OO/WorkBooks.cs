using System;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
	using Utils;
	using Interfaces;

	internal class WorkBooks : AbstractObjectClass, IWorkBooks
	{
		Application parent = null;
		object workBook = null;
		/// <summary>
		/// Keeps every document opened through this object, because the index and Count below work
		/// on this list and not on the suite's own documents.
		/// </summary>
		System.Collections.IList workBooksList = new System.Collections.ArrayList();
		
		/// Приватный конструктор
		private WorkBooks(object obj) : base(obj)
		{
		}
		/// конструктор, подходящий к делегату
		public WorkBooks(object obj, Application application) : this(obj)
		{
			parent = application;
		}
		// Устанавливает контейнерные окна документов в соответствие с
		// состоянием Visible объекта Application
		public void SetVisible()
		{
			// Re-applies the Application's current Visible value to every document opened here.
			if(workBooksList.Count > 0)
				for(int i = 0; i < workBooksList.Count; i++)
					SetVisible(workBooksList[i]);
		}

		public IApplication Parent
		{
			get
			{
				return parent;
			}
		}
		// Устанавливает Visible для одного документа
		private void SetVisible(object doc)
		{
			// Visibility is set on the container window reached through controller, then frame,
			// then window.
			object controller = DynamicLink.Invoke(doc, "getCurrentController", BindingFlags.InvokeMethod, null);
			object frame = DynamicLink.Invoke(controller, "getFrame", BindingFlags.InvokeMethod, null);
			object containerWindow = DynamicLink.Invoke(frame, "getContainerWindow", BindingFlags.InvokeMethod, null);
			DynamicLink.Invoke(containerWindow, "setVisible", BindingFlags.InvokeMethod, parent.Visible);
		}
		private WorkBook AddFunc(object[] arg)
		{
			object document = DynamicLink.Invoke(Object, "loadComponentFromUrl", BindingFlags.InvokeMethod, arg);
			// The document is recorded before its visibility is set, so a later SetVisible() also
			// covers it.
			workBooksList.Add(document);
			SetVisible(document);
			return new WorkBook(document, parent);
		}
		public IWorkBook Add()
		{
			return AddFunc(new object[]
					{
					"private:factory/scalc", 
					"_blank", 
					0,
					new object[]{}
					});
		}

		public IWorkBook Add(string template)
		{
			return AddFunc(new object[]
					{
					Strings.PathConverter(template), 
					"_blank", 
					0,
					new object[]{DynamicLink.AddPropertyValues("AsTemplate", true)}
					});
		}

		/// <summary>
		/// Возвращает объект WorkBook по индексу в коллекции.
		/// </summary>
		/// <param name="index">
		/// Номер WorkBook в коллекции (нумерация с 1)
		/// </param>
		/// <returns>
		/// WorkBook
		/// </returns>
		public IWorkBook this[int index]
		{
			get
			{
				// Index is one-based; 0, negatives and values above Count give null rather than
				// throwing.
				if(index - 1 < workBooksList.Count && index > 0)
					return new WorkBook(workBooksList[index - 1], Parent);
				else
					return null;
			}
		}

		/// <summary>
		/// Количество элементов в коллекции
		/// </summary>
		/// <value>
		/// Целое число
		/// </value>
		public int Count
		{
			get
			{
				return workBooksList.Count;
			}
		}
	}
}
