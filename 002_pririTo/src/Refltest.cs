/*
 * Exercises the reflection extension methods on a private nested test class. It writes a short, a
 * static int and a string field, then logs field and property reads of several access levels and
 * types. Finally it sets a property and reads it back, all once in Start between the
 * DiagnosticManager begin and end calls.
 */
using UnityEngine;

public class Refltest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DiagnosticManager.StartBegin(this);

        testObject obj = new testObject();
        Debug.Log("--------------");
        Debug.Log("--------------");
        Debug.Log("--------------");
        Debug.Log("--------------");
        Debug.Log("--------------");
        // The literal is cast to short so the boxed value matches the type of the i16 field.
        obj.SetFieldValueFast("i16", (short)999);
        // stat is static, so this write goes to the type's shared value rather than to this
        // instance.
        obj.SetFieldValueFast("stat", 123456);
        obj.SetFieldValueFast("Cempty", "Oros");

        Debug.Log("stat: " + obj.GetFieldValueFast("stat").ObjectToString());
        Debug.Log("stat2: " + obj.GetFieldValueFast("stat2").ObjectToString());
        Debug.Log("A: " + obj.GetFieldValueFast("A").ObjectToString());
        Debug.Log("A: " + obj.GetFieldValueFast("B").ObjectToString());
        Debug.Log("A: " + obj.GetFieldValueFast("C").ObjectToString());
        Debug.Log("A: " + obj.GetFieldValueFast("Cempty").ObjectToString());
        Debug.Log("A: " + obj.GetFieldValueFast("f").ObjectToString());
        Debug.Log("A: " + obj.GetFieldValueFast("i16").ObjectToString());

        Debug.Log("D: " + obj.GetPropertyValueFast("D").ObjectToString());
        Debug.Log("Test: " + obj.GetPropertyValueFast("TEST").ObjectToString());

        // D's setter stores into A, so the read below returns 987456 and A holds the same value.
        obj.SetPropertyValueFast("D", 987456);

        Debug.Log("D: " + obj.GetPropertyValueFast("D").ObjectToString());

        DiagnosticManager.StartEnd(this);
    }

    /// <summary>
    /// Its members mix public, private, static and instance fields and properties so each kind of
    /// lookup is tried; D and TEST both read and write A and differ only in access.
    /// </summary>
    private class testObject {


        public static int stat = 10000;

        public int stat2 = 100002;

        public int A = 3;

        int B;

        string C = "test";

        string Cempty;

        float f = 10.5f;

        short i16 = 22;

        public int D {
            get {
                return A;
            }
            set {
                A = value;
            }
        }

        int TEST {
            get {
                return A;
            }
            set {
                A = value;
            }
        }

    }



}
