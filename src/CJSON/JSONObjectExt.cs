using System.Collections;
using System.Collections.Generic;

/// <summary>
/// MiniJSON-specific extensions to perform JSON encoding and decoding for Mono writen in C#
/// </summary>
namespace CJSON
{
	public class JSONObjectExt
	{
		public JSONObjectExt ()
		{
		}

		/// <summary>
		/// Encode the specified Object according to Mini JSON parsing protocol.
		/// </summary>
		/// <param name="o">O.</param>
		public static string encode(object o) {
			// Returns the printed JSON text; decode does the reverse by parsing into a JSONObject.
			JSONObject jo = jsonObjectify(o);
			return jo.print();
		}
		/// <summary>
		/// Decode according to the Mini JSON parsing protocol.
		/// </summary>
		/// <param name="encodedStr">Encoded string.</param>
		public static JSONObject decode(string encodedStr) {
			JSONObject jo = new JSONObject (encodedStr);
			return jo;
		}
		/// <summary>
		/// Convert an object into a JSONObject for parsing.
		/// </summary>
		/// <param name="o">O.</param>
		/// <returns>A JSONObject that is parse-able as a string.</returns>
		public static JSONObject jsonObjectify(object o) {
			// Stays null for any type not matched below (floats, other collections, custom
			// classes), so print() in encode would throw on such input.
			JSONObject jsonObject = null;

			// is null? a JSONObject of type NULL, printed as null
			if (o == null) {
				return new JSONObject ();
			}
			// is string?
			System.Type objType = o.GetType ();
			if (objType == typeof(string)) {
				jsonObject = new JSONObject ();
				jsonObject.type = JSONObject.Type.STRING;
				jsonObject.str = (string)o;			
			}
			// is array?
			else if (objType == typeof(ArrayList)) {
				jsonObject = new JSONObject ();
				jsonObject.type = JSONObject.Type.ARRAY;

				ArrayList arr = (ArrayList)o;
				foreach (object obj in arr) {
					jsonObject.Add(jsonObjectify(obj));
				}
			}
			// is dictionary? convert to JSONObject with fields
			else if (objType == typeof(Dictionary<string,object>)) {
				jsonObject = new JSONObject ();
				jsonObject.type = JSONObject.Type.OBJECT;

				Dictionary<string, object> dict = (Dictionary<string, object>)o;
				foreach (KeyValuePair<string, object> entry in dict) {
					jsonObject.AddField (entry.Key, jsonObjectify (entry.Value));
				}
			}
			// is number or bool?
			else if (objType.IsPrimitive) {
				if (typeof(bool) == objType) {
					jsonObject = new JSONObject ();
					jsonObject.type = JSONObject.Type.BOOL;
					jsonObject.b = (bool)o;				
				} else {		
					double num = System.Convert.ToDouble (o);
					jsonObject = new JSONObject ();
					jsonObject.type = JSONObject.Type.NUMBER;
					jsonObject.n = num;				
				}
			}

			return jsonObject;
		}
	}
}
