/// <summary>Class for storing average variable opject containing one string value, one float value and an avarage value, calculated from the past collection of float values.</summary>
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the last arraySize floats and reports their mean next to the latest value.
/// </summary>
public class AvarageFloat : AvarageVariable  {
		
	private string _stringValue;
    private float _value;
	
	private int arraySize = 16;
	
	private List<float> floatList = new List<float>();
	
	/// <summary>
	/// The size passed here replaces the default of 16.
	/// </summary>
	public AvarageFloat(int arraySize){
		this.arraySize = arraySize;
 	}

    #region implemented abstract members of AvarageVariable
    public override float FloatValue {
        get {
            return _value;
        }
        // Setting the value also adds it to the history.
        set {
            _value = value;
            _stringValue = value.ToString();
            FloatAvarageValue = value;
        }
    }

    public override float FloatAvarageValue{
        get{
            float tmp = 0;
        
            // An empty history averages to 0, while StringAvarageValue returns null for it.
            if(floatList.Count>0){
				
                foreach(var v in floatList){
                    tmp+=v;
                }

                tmp /= floatList.Count;
            }
            return tmp;
        }
        set {
            floatList.Add(value);
            
            // The oldest entry is dropped once the history grows past arraySize, e.g. a size of 3
            // fed 1, 2, 3, 4 keeps 2, 3, 4 and averages 3.
            if(floatList.Count>arraySize){
				floatList.RemoveAt(0);
			}
        }
    }

    public override string StringValue {
        get {
            return _stringValue;
        }
        set {
            // Setting the string alone changes neither the float nor the history.
            _stringValue = value;
        }
    }

    public override string StringAvarageValue {
        get {
            if(floatList.Count==0){
                return null;
            }
            return FloatAvarageValue.ToString();
        }
    }
    #endregion




}

public abstract class AvarageVariable{
    public abstract float FloatValue {get;set;}
    public abstract float FloatAvarageValue {get;set;}
    public abstract string StringValue {get;set;}
    public abstract string StringAvarageValue {get;}
}
