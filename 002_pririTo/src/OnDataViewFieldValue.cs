/*
 * Compares one field of a data row, as text, with each configured value in array order and
 * dispatches the message of the first match only; with no match nothing is sent.
 */
using UnityEngine;

public class OnDataViewFieldValue : MessageDispatcher
{
    [System.Serializable]
    public class dVfieldValue
    {
        public string fieldValue;
        public string message;
    }

    public bool trace;
    public string fieldName;
    public dVfieldValue[] fieldValues;

    public void setData(System.Data.DataRowView r)
    {
        foreach (dVfieldValue fV in fieldValues)
        {
            if (trace)
            {
                Debug.Log("if(" + r[fieldName].ToString() + " == " + fV.fieldValue + ")");
            }

            if (r[fieldName].ToString() == fV.fieldValue)
            {
                dispatchMessage(fV.message);
                // Later entries are skipped even if they match too.
                return;
            }
        }
    }

}
