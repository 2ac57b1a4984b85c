/*
 * Contract for the name collection, reached only by string key.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция имен
	/// </summary>
	[GuidAttribute("66860BE9-7BCA-4FE2-9AA6-BFC3C811646E")]
	public interface INames
	{
		[DispId(0)]
		IName this[string name] { get; }
	}
}
