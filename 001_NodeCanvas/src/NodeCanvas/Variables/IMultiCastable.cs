using System;
namespace NodeCanvas.Variables{

	/// <summary>A common interface for Variables that support multicasting onto other variables of higher type</summary>
    interface IMultiCastable
	{
		/// <summary>
		/// baseType is fixed, and type can be set to another type derived from it.
		/// </summary>
		System.Type baseType{get;}
		System.Type type{get;set;}
	}
}
