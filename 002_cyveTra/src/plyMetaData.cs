/*
 * Holds one named value whose kind is chosen at run time: dataType tags which of the typed fields
 * is meaningful, while Unity serialization keeps every field. SetValue picks the tag from the
 * runtime type of the value it receives, and GetValue, ToString and the TryGet methods read back
 * through that tag. The TryGet methods also convert between related kinds, such as numbers, bools
 * and strings, or vectors and colours, and they report false instead of throwing. Encode and
 * Decode turn the non-object kinds into a one-line string of name, type number and payload, and
 * parse that string back.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace cyveTra {

[System.Serializable]
public class plyMetaData {

    public plyMetaData() {}
    /// <summary>
    /// Encode writes the integer value of this enum and Decode casts it back, so reordering or
    /// inserting members changes the meaning of strings that were already encoded.
    /// </summary>
    public enum DataType { Bool=0, Int, Float, String, Rect, Color, Vector2, Vector3, GameObject, UnityObject };
    /// <summary>
    /// Selects the field that holds the value; the other typed fields keep whatever they last held
    /// and are ignored by the readers below.
    /// </summary>
    [SerializeField]
    public DataType dataType;
    [SerializeField]
    public bool boolValue;
    [SerializeField]
    public int intValue;
    [SerializeField]
    public float floatValue;
    [SerializeField]
    public string stringValue;
    [SerializeField]
    public Rect rectValue;
    [SerializeField]
    public Color colorValue;
    [SerializeField]
    public Vector2 vect2Value;
    [SerializeField]
    public Vector3 vect3Value;
    [SerializeField]
    public GameObject goValue;
    [SerializeField]
    public UnityEngine.Object uObjValue;
    /// <summary>
    /// Key for this entry; Encode writes it as the first segment.
    /// </summary>
    [SerializeField]
    public string name = "";



    /// <summary>
    /// Only the field named by dataType is copied, so the copy's other fields stay at C# defaults
    /// (Color is all zeros here, not the white that ResetToType uses). GameObject and UnityObject
    /// values copy the reference, so both instances point at the same Unity object.
    /// </summary>
    public plyMetaData Copy() {
        plyMetaData ret = new plyMetaData();
        ret.name = this.name;
        ret.dataType = this.dataType;
        switch( dataType) 
        {
        case DataType.Bool:
            ret.boolValue = this.boolValue;
            break;
        case DataType.Int:
            ret.intValue = this.intValue;
            break;
        case DataType.Float:
            ret.floatValue = this.floatValue;
            break;
        case DataType.String:
            ret.stringValue = this.stringValue;
            break;
        case DataType.Rect:
            ret.rectValue = this.rectValue;
            break;
        case DataType.Color:
            ret.colorValue = this.colorValue;
            break;
        case DataType.Vector2:
            ret.vect2Value = this.vect2Value;
            break;
        case DataType.Vector3:
            ret.vect3Value = this.vect3Value;
            break;
        case DataType.UnityObject:
            ret.uObjValue = this.uObjValue;
            break;
        case DataType.GameObject:
            ret.goValue = this.goValue;
            break;
		}
		return ret;
    }

    /// <summary>
    /// Value-type kinds come back boxed, so callers must cast to the exact type (for example
    /// (float)GetValue() for Float); an enum value outside the list yields null.
    /// </summary>
    public object GetValue() {
        switch( dataType) 
        {
        case DataType.Bool:
            return this.boolValue;
        case DataType.Int:
            return this.intValue;
        case DataType.Float:
            return this.floatValue;
        case DataType.String:
            return this.stringValue;
        case DataType.Rect:
            return this.rectValue;
        case DataType.Color:
            return this.colorValue;
        case DataType.Vector2:
            return this.vect2Value;
        case DataType.Vector3:
            return this.vect3Value;
        case DataType.UnityObject:
            return this.uObjValue;
        case DataType.GameObject:
            return this.goValue;
		}        
        return null;
	}
    
    /// <summary>
    /// Switches kind and clears every field, not just the new one, so no stale value from an
    /// earlier kind survives; the string becomes "" rather than null.
    /// </summary>
    public void ResetToType( DataType t) {
        dataType = t;
        boolValue = false;
        intValue = 0;
        floatValue = 0f;
        stringValue = "";
        rectValue = new Rect();
        colorValue = Color.white;
        vect2Value = Vector2.zero;
        vect3Value = Vector3.zero;
        uObjValue = null;
        goValue = null;
    }
    
    /// <summary>
    /// Matching is by exact runtime type, so a double, long or Vector4 is rejected rather than
    /// converted. A null value, or any type not listed, logs an error and leaves the current kind
    /// and fields unchanged. A successful call sets only the new field and does not clear the
    /// others.
    /// </summary>
    public void SetValue( object val) {
        if( val != null) {
        if( val.GetType() == typeof( bool)) {
            dataType = plyMetaData.DataType.Bool;
            boolValue = (bool) val;
            return;
        } else if( val.GetType() == typeof( int)) {
            dataType = plyMetaData.DataType.Int;
            intValue = (int) val;
            return;
        } else if( val.GetType() == typeof( float)) {
            dataType = plyMetaData.DataType.Float;
            floatValue = (float) val;
            return;
        } else if( val.GetType() == typeof( string)) {
            dataType = plyMetaData.DataType.String;
            stringValue = (string) val;
            return;
        } else if( val.GetType() == typeof( Rect)) {
            dataType = plyMetaData.DataType.Rect;
            rectValue = (Rect) val;
            return;
        } else if( val.GetType() == typeof( Color)) {
            dataType = plyMetaData.DataType.Color;
            colorValue = (Color) val;
            return;
        } else if( val.GetType() == typeof( Vector2)) {
            dataType = plyMetaData.DataType.Vector2;
            vect2Value = (Vector2) val;
            return;
        } else if( val.GetType() == typeof( Vector3)) {
            dataType = plyMetaData.DataType.Vector3;
            vect3Value = (Vector3) val;
            return;
        } else if( val.GetType() == typeof( GameObject)) {
            dataType = plyMetaData.DataType.GameObject;
            goValue = (GameObject) val;
            return;
        } else if( typeof( UnityEngine.Object).IsAssignableFrom( val.GetType())) {
            dataType = plyMetaData.DataType.UnityObject;
            uObjValue = (UnityEngine.Object) val;
            return;
        }
        }
        Debug.LogError("Could not set meta data. Unsupported value type.");
    }

    /// <summary>
    /// Float and vector text comes from ToString without a culture argument, so decimal separators
    /// follow the current culture; Encode is the culture-stable form.
    /// </summary>
    public override string ToString()   // mostly here for debug. don't count on exact format of output.
    {
        switch( dataType) 
        {
        case DataType.Bool:
            return this.boolValue.ToString();
        case DataType.Int:
            return this.intValue.ToString();
        case DataType.Float:
            return this.floatValue.ToString();
        case DataType.String:
            return this.stringValue == null ? "" : this.stringValue.ToString();
        case DataType.Rect:
            return this.rectValue.ToString();
        case DataType.Color:
            return this.colorValue.ToString();
        case DataType.Vector2:
            return this.vect2Value.ToString();
        case DataType.Vector3:
            return this.vect3Value.ToString();
        case DataType.UnityObject:
            return this.uObjValue == null ? "" : this.uObjValue.ToString();
        case DataType.GameObject:
            return this.goValue == null ? "" :  this.goValue.ToString();
		}        
        return "";
	}
    
    /// <summary>
    /// Int and Float give true when non-zero, so 0.0 is false and -3 is true. String uses
    /// bool.TryParse, so "True" or "false" succeed but "1" fails. Every other kind gives false with
    /// v = false.
    /// </summary>
    public bool TryGetBool(out bool v) {
		try
		{
			switch( dataType) 
			{
			case DataType.Bool:
	            v = this.boolValue;
	            return true;
	        case DataType.Int:
	            v = (this.intValue != 0);
	            return true;
	        case DataType.Float:
	            v = (this.floatValue != 0);
	            return true;
	        case DataType.String:
	            return bool.TryParse( stringValue, out v);
			}        
		}
		catch {}
        v = false;
        return false;
	}
    
    /// <summary>
    /// Float is cast to int, which truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2. String
    /// parsing uses the current culture. Kinds that cannot convert give false with v = 0.
    /// </summary>
    public bool TryGetInt(out int v) {
		try
		{
			switch( dataType) 
			{
			case DataType.Bool:
	            v = (this.boolValue) ? 1 : 0;
	            return true;
	        case DataType.Int:
	            v = this.intValue;
	            return true;
	        case DataType.Float:
	            v = (int) this.floatValue;
	            return true;
	        case DataType.String:
	            return int.TryParse( stringValue, out v);
			}        
		}
		catch {}
        v = 0;
        return false;
	}
    
    /// <summary>
    /// Bool maps to 1 or 0, and String goes through float.TryParse in the current culture, so "2.5"
    /// may fail where the decimal separator is a comma.
    /// </summary>
    public bool TryGetFloat(out float v) {
		try
		{
			switch( dataType) 
			{
			case DataType.Bool:
	            v = (this.boolValue) ? 1 : 0;
	            return true;
	        case DataType.Int:
	            v = (float) this.intValue;
	            return true;
	        case DataType.Float:
	            v = this.floatValue;
	            return true;
	        case DataType.String:
	            return float.TryParse( stringValue, out v);
			}        
		}
		catch {}
        v = 0;
        return false;
	}
    
    /// <summary>
    /// Only a stored Rect succeeds; no other kind is converted.
    /// </summary>
    public bool TryGetRect(out Rect v) {
		try
		{
			switch( dataType) 
			{
			case DataType.Rect:
	            v = this.rectValue;
	            return true;
			}        
		}
		catch {}
        v = new Rect();
        return false;
	}
    
    /// <summary>
    /// A Vector3 is read as r, g, b with alpha fixed at 1, so (1, 0.5, 0) becomes opaque orange. On
    /// failure v is black, not the white that ResetToType stores.
    /// </summary>
    public bool TryGetColor(out Color v) {
		try
		{
			switch( dataType) 
			{
			case DataType.Color:
	            v = this.colorValue;
	            return true;
	        case DataType.Vector3:
	            v = new Color( this.vect3Value.x, this.vect3Value.y, this.vect3Value.z, 1);
	            return true;
			}        
		}
		catch {}
        v = Color.black;
        return false;
	}
    
    /// <summary>
    /// A Vector3 converts implicitly and drops z, so (1, 2, 3) becomes (1, 2).
    /// </summary>
    public bool TryGetVector2(out Vector2 v) {
		try
		{
			switch( dataType) 
			{
			case DataType.Vector2:
	            v = this.vect2Value;
	            return true;
	        case DataType.Vector3:
	            v = this.vect3Value;
	            return true;
			}        
		}
		catch {}
        v = Vector2.zero;
        return false;
	}
    
    /// <summary>
    /// A Vector2 converts implicitly with z = 0, so (1, 2) becomes (1, 2, 0).
    /// </summary>
    public bool TryGetVector3(out Vector3 v) {
		try
		{
			switch( dataType) 
			{
			case DataType.Vector2:
	            v = this.vect2Value;
	            return true;
	        case DataType.Vector3:
	            v = this.vect3Value;
	            return true;
			}        
		}
		catch {}
        v = Vector3.zero;
        return false;
	}


    /// <summary>
    /// A stored GameObject is returned as is with true. A UnityObject succeeds only when it is a
    /// Component, and its owning gameObject is then returned.
    /// </summary>
    public bool TryGetGameObject(out GameObject v) {
		try
		{
			switch( dataType) 
			{
			case DataType.GameObject:
				v = this.goValue;
				return true;
			case DataType.UnityObject:
				UnityEngine.Component c = this.uObjValue as UnityEngine.Component;
				if( c != null) {
					v = c.gameObject;
					// For a GameObject the comparison uses Unity's overloaded null test, so a
					// destroyed object counts as null here.
					return v != null;
				}
				break;
			}
		}
		catch {}
        v = null;
        return false;
	}

    /// <summary>
    /// Only the UnityObject kind can hold a Component, and the as cast yields null for any other
    /// object type, such as an asset.
    /// </summary>
    public bool TryGetComponent(out Component v) {
		try
		{
			switch( dataType) 
			{
			case DataType.UnityObject:
				v = this.uObjValue as UnityEngine.Component;
				return v != null;
			}
		}
		catch {}
        v = null;
        return false;
	}
    
    /// <summary>
    /// Both object kinds succeed only for a non-null reference, which under Unity's null test also
    /// excludes destroyed objects.
    /// </summary>
    public bool TryGetUnityObject(out UnityEngine.Object v) {
		try
		{
			switch( dataType) 
			{
			case DataType.GameObject:
	            v = this.goValue;
	            return v != null;
			case DataType.UnityObject:
	            v = this.uObjValue;
	            return v != null;
			}        
		}
		catch {} 
        v = null;
        return false;
	}


    // NOTE: store only things that were generated in editor, never runtime. UnityObjects and GameObjects cant usually be persisted from one scene to another. they get left behind!
    public static string Encode( plyMetaData md) {
        // GameObjects & unity types ain't seriazlized. cant pass references from editor time to runtime types
        if( md.dataType == DataType.UnityObject || md.dataType == DataType.GameObject) return null;

        // do it all on one line (we need control over the seperators, delimiter)
        string ret = md.name + '\x001f' + ((int)md.dataType).ToString() + '\x001f';
            
        // Numbers use the invariant culture so that Decode reads them back the same way on any
        // machine; multi-part values join their components with '|'. For example, a Float named
        // speed with value 2.5 becomes speed, \x1F, 2, \x1F, 2.5, and Rect(0, 0, 10, 20) gives the
        // payload 0|0|10|20.
        switch( md.dataType) {
        case DataType.Bool:
            ret += (md.boolValue) ? "1" : "0";
            break;
        case DataType.Int:
            ret += md.intValue.ToString(CultureInfo.InvariantCulture);
            break;
        case DataType.Float:
            ret += md.floatValue.ToString(CultureInfo.InvariantCulture);
            break;
        case DataType.String:
            // The string goes in unescaped, and Decode requires exactly three \x1F-separated
            // parts. A name or string value that contains \x1F therefore cannot be decoded.
            ret += md.stringValue;
            break;
        case DataType.Rect:
            ret += md.rectValue.x.ToString(CultureInfo.InvariantCulture) + '|' + md.rectValue.y.ToString(CultureInfo.InvariantCulture) + '|' + md.rectValue.width.ToString(CultureInfo.InvariantCulture) + '|' + md.rectValue.height.ToString(CultureInfo.InvariantCulture);
            break;
        case DataType.Color:
            ret += md.colorValue.r.ToString(CultureInfo.InvariantCulture) + '|' + md.colorValue.g.ToString(CultureInfo.InvariantCulture) + '|' + md.colorValue.b.ToString(CultureInfo.InvariantCulture) + '|' + md.colorValue.a.ToString(CultureInfo.InvariantCulture);
            break;
        case DataType.Vector2:
            ret += md.vect2Value.x.ToString(CultureInfo.InvariantCulture) + '|' + md.vect2Value.y.ToString(CultureInfo.InvariantCulture);
            break;
        case DataType.Vector3:
            ret += md.vect3Value.x.ToString(CultureInfo.InvariantCulture) + '|' + md.vect3Value.y.ToString(CultureInfo.InvariantCulture) + '|' + md.vect3Value.z.ToString(CultureInfo.InvariantCulture);
            break;
        }
        
        // Bool is stored as 1 or 0 rather than True or False, which Decode matches exactly.
        return ret;      
    }      
    
    /// <summary>
    /// Null or empty input returns null quietly, while a wrong part count logs an error and returns
    /// null. A non-numeric type field or a bad number throws from Parse, because nothing here
    /// catches the exception.
    /// </summary>
    public static plyMetaData Decode( string data) {
        if( string.IsNullOrEmpty( data)) return null;

        string[] parts = data.Split( '\x001f');
        if( parts.Length != 3) {
            Debug.LogError( "MetaData can't decode this string: " + data);
            return null;
        }
        
        plyMetaData md = new plyMetaData();
        md.name = parts[ 0];
        // Any integer is accepted by the cast. A number with no case below, or one of the object
        // kinds, returns metadata with only name and dataType set.
        md.dataType = (plyMetaData.DataType) int.Parse( parts[ 1]);
        switch( md.dataType) {
        case DataType.Bool:
            // Only exactly "1" means true, so "true" or "0" both decode as false.
            md.boolValue = (parts[ 2] == "1");
            break;
        case DataType.Int:
            md.intValue = int.Parse( parts[ 2], CultureInfo.InvariantCulture);
            break;
        case DataType.Float:
            md.floatValue = float.Parse( parts[ 2], CultureInfo.InvariantCulture);
            break;
        case DataType.String:
            md.stringValue = parts[ 2];
            break;
        case DataType.Rect:
            string[] rs = parts[ 2].Split( '|');
            // The payload must hold at least four '|' parts, in the x, y, width, height order that
            // Encode writes; fewer parts throw an index exception.
            md.rectValue = new Rect( float.Parse( rs[0], CultureInfo.InvariantCulture), float.Parse( rs[1], CultureInfo.InvariantCulture), float.Parse( rs[2], CultureInfo.InvariantCulture), float.Parse( rs[3], CultureInfo.InvariantCulture));
            break;
        case DataType.Color:
            string[] cs = parts[ 2].Split( '|');
            // The parts are read in Encode's r, g, b, a order, so a colour encoded as 1|0|0|1
            // decodes back to opaque red.
            md.colorValue = new Color( float.Parse( cs[0], CultureInfo.InvariantCulture), float.Parse( cs[1], CultureInfo.InvariantCulture), float.Parse( cs[2], CultureInfo.InvariantCulture), float.Parse( cs[3], CultureInfo.InvariantCulture));
            break;
        case DataType.Vector2:
            string[] v2s = parts[ 2].Split( '|');
            md.vect2Value = new Vector2( float.Parse( v2s[0], CultureInfo.InvariantCulture), float.Parse( v2s[1], CultureInfo.InvariantCulture));
            break;
        case DataType.Vector3:
            string[] v3s = parts[ 2].Split( '|');
            md.vect3Value = new Vector3( float.Parse( v3s[0], CultureInfo.InvariantCulture), float.Parse( v3s[1], CultureInfo.InvariantCulture), float.Parse( v3s[2], CultureInfo.InvariantCulture));
            break;
        }
      
        // The returned instance is new and separate from the input, and fields outside the decoded
        // kind stay at C# defaults.
        return md;
    }
}	
}
