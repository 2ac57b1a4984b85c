/*
 * Constructing one passes the method name to Application.NotImplement.
 */
using System;
using Lanrinix.Common.ExcelConnector;

namespace Lanrinix.Common.ExcelConnector.OO {
	class NotImplement {
		public NotImplement(String Method) {
			Application.NotImplement(Method);
		}
	}
}
