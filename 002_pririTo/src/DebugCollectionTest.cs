/*
 * Smoke test for debug logging. On Start it builds a nested Hashtable mixing ints, strings, a
 * double, a reused sub-table and an ArrayList, logs it through DebugManager and posts the debug
 * data, all between DiagnosticManager start markers.
 */
using UnityEngine;
using System.Collections;
using pririTo;

public class DebugCollectionTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DiagnosticManager.StartBegin(this);

        // Keys within each table must stay distinct because Hashtable.Add throws on a duplicate
        // key; subHt is added to mainHt under six keys as the same object.
        Hashtable mainHt = new Hashtable();
        Hashtable subHt = new Hashtable();
        Hashtable subHt2 = new Hashtable();
        subHt2.Add("1", "extremeVerscha1");
        subHt2.Add("2", "extremeVerscha2");
        ArrayList arList = new ArrayList();
        arList.Add("arEntry1");
        arList.Add(9999);
        arList.Add(78.8);
        arList.Add(subHt2);
        mainHt.Add("test1", 1);
        mainHt.Add("test2", 2);
        mainHt.Add("test3", 3);
        mainHt.Add("test4", "Mama1");
        mainHt.Add("test5", "Mama2");
        mainHt.Add("test6", "Mama3");
        mainHt.Add("test7", "Mama4");
        subHt.Add("unterObject", "Oros");
        subHt.Add("unterObject2", "Oros2");
        subHt.Add("unterObject3", "Oros3");
        subHt.Add("unterObject4", "Oros4");
        mainHt.Add("test8",subHt);
        mainHt.Add("test9","1");
        mainHt.Add("test10","2");
        mainHt.Add("test11","3");
        mainHt.Add("1", subHt);
        mainHt.Add("2", subHt);
        mainHt.Add("3", subHt);
        mainHt.Add("4", subHt);
        mainHt.Add("5", subHt);
        mainHt.Add("arrayList1: ", arList);

        DebugManager.Log(this, mainHt);


        Singleton<DebugManager>.instance.postDebugData();
        DiagnosticManager.StartEnd(this);
    }
}
