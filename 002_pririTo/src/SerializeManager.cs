/*
 * Copies values between data objects and NGUI widgets by reflection, matching each widget's
 * GameObject name to a field or property of the source. serialize(targets, source) pushes data
 * into UILabel, UICheckbox and UITexture widgets; serialize(source, targets) reads only checkbox
 * states back into public fields. Both pass through dataObject, which can redirect a widget to a
 * nested field of the source and remembers that redirect per GameObject. Widget types are compared
 * with ==, so subclasses of these widgets are left untouched.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public class SerializeManager : MonoBehaviour {

    /// <summary>
    /// Maps a GameObject to the source field name taken from its "field:label" name; static, so it
    /// is shared by every caller and still applies after the name has been rewritten.
    /// </summary>
    private static readonly Dictionary<GameObject, string> fieldPrefixes = new Dictionary<GameObject, string>();

    /// <summary>
    /// Entries that are not MonoBehaviours are skipped; each remaining one gets its own data
    /// object, so widgets under one root can read different nested fields.
    /// </summary>
    public static void serialize(object[] targets, object source) {

        foreach(object t in targets) {
            MonoBehaviour target = t as MonoBehaviour;
            if(target != null) {
                serializeGUI(t, dataObject(target, source));
            }
        }

    }

    /// <summary>
    /// A name of the form "field:label" reads the named field of the source as the data object and
    /// renames the GameObject to the label part; later passes read the same field through the
    /// remembered prefix. This uses the public-only GetField, so a private or missing field gives
    /// null and GetValue throws.
    /// </summary>
    static object dataObject(MonoBehaviour target, object source) {
        if(target.gameObject.name.IndexOf(":") != -1) {
            string[] hlp = target.gameObject.name.Split(new char[] { ':' });
            target.gameObject.name = hlp[1];
            fieldPrefixes[target.gameObject] = hlp[0];
        }
        string prefix;
        if(fieldPrefixes.TryGetValue(target.gameObject, out prefix)) {
            FieldInfo fInfo = source.GetType().GetField(prefix);
            return fInfo.GetValue(source);
        }
        return source;
    }

    public static void serializeGUI(object target, object source) {
        Type sourceType = source.GetType();
        Type targetType = target.GetType();
        FieldInfo fInfo = null;
        string gObjName = (target as MonoBehaviour).gameObject.name;

        if(targetType == typeof(UILabel)) {
            UILabel lTarget = target as UILabel;

            // Fields are tried before properties, so a field and a property with the same name
            // resolve to the field.
            fInfo = sourceType.GetFieldInfoFast(gObjName);
            if(fInfo != null) {
                lTarget.text = fInfo.GetValueFast(source).ObjectToString();
            }
            else {
                lTarget.text = source.GetPropertyValueFast(gObjName).ObjectToString();
            }
        }
        if(targetType == typeof(UICheckbox)) {
            UICheckbox lTarget = target as UICheckbox;
            fInfo = sourceType.GetFieldInfoFast(gObjName);
            bool active = false;
            if(fInfo != null) {
                active = (bool)fInfo.GetValueFast(source);
            }
            else {
                active = (bool)source.GetPropertyValueFast(gObjName);
            }
            // The callback name is blanked while isChecked is set so that filling the checkbox
            // from data does not fire its change handler; it is restored afterwards for user
            // clicks.
            string hlp = lTarget.functionName;
            lTarget.functionName = string.Empty;
            lTarget.isChecked = active;
            lTarget.functionName = hlp;
        }
        if(targetType == typeof(UITexture)) {
            UITexture lTarget = target as UITexture;
            Texture2D lSrc = null;
            fInfo = sourceType.GetFieldInfoFast(gObjName);
            if(fInfo != null) {
                lSrc = fInfo.GetValueFast(source) as Texture2D;
            }
            else {
                lSrc = source.GetPropertyValueFast(gObjName) as Texture2D;
            }

            if(lSrc != null) {
                // A copy of the material is changed so other widgets sharing the original keep
                // their texture; a null or non-Texture2D value leaves the material alone.
                Material mat = new Material(lTarget.material);
                mat.mainTexture = lSrc;
                lTarget.material = mat;
            }



        }


    }


    /// <summary>
    /// Reverse of the other overload: argument order alone decides whether widgets are filled or
    /// read.
    /// </summary>
    public static void serialize(object source, object[] targets) {

        foreach(object t in targets) {
            MonoBehaviour target = t as MonoBehaviour;
            if(target != null) {
                serializeSource(t, dataObject(target, source));
            }
        }
    }

    public static void serializeSource(object target, object source) {
        if(target.GetType() == typeof(UICheckbox)) {
            FieldInfo fInfo;
            UICheckbox uiTarget = target as UICheckbox;
            // Only a public instance field named like the checkbox's GameObject is written; a
            // missing field is skipped without error, and properties are not considered.
            fInfo = source.GetType().GetField(uiTarget.gameObject.name);
            if(fInfo != null) {
                fInfo.SetValue(source, uiTarget.isChecked);
            }
        }
    }

    /// <summary>
    /// Returns string.Empty when no public field has that name, but null when the field exists and
    /// holds null or a non-string value.
    /// </summary>
    public static string getStringFieldValue(string fieldName, object source) {
        FieldInfo fInfo = source.GetType().GetField(fieldName);
        if(fInfo != null) {
            return fInfo.GetValue(source) as string;
        }
        return string.Empty;
    }



}
