/*
 * Attribute that stores a Type and returns it through GetParamterType.
 */
using System;

namespace pririTo{
	public class  ParamterAttribute : Attribute
	{
		Type type;

		public ParamterAttribute(Type type){
			this.type = type;
		}

		public Type GetParamterType(){
			return type;
		}
	}
}
