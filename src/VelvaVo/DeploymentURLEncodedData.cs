using UnityEngine;
using System;
using System.Collections.Generic;

namespace VelvaVo {
	/*
	 * Key-value data in URL-encoded form, like:
	 * Key1=Val1&Key2=Val2
	 */
	public class DeploymentURLEncodedData {

		Dictionary<string, string> dictionary;
		bool first = true;
		string fileText = string.Empty;

		/*
		 * Constructor for the class.
		 */
		public DeploymentURLEncodedData() {
			dictionary = new Dictionary<string, string>();
		}

		/*
		 * Set a key-value pair in the data.
		 */
		public void Set(string key, string val){
			dictionary[key] = val;
		}

		/*
		 * Get a value for a key from the data.
		 */
		public bool TryGetValue(string key, out string val){
			return dictionary.TryGetValue(key, out val);
		}

		/*
		 * Loads information into the data from a string.
		 */
		public bool Load(string data) {

			// Keys are not unescaped, and an empty data string yields one empty entry and fails.
			string[] entries = data.Split('&');
			foreach(string entry in entries){
				string[] keyValuePair = entry.Split('=');
				// An entry without exactly one '=' aborts the load and clears all data, including
				// earlier entries.
				if(keyValuePair.Length != 2){
					Debug.LogError("Url encoded data malformed @ " + entry);
					dictionary.Clear();
					return false;
				}
				if(keyValuePair[0].Length == 0 || dictionary.ContainsKey(keyValuePair[0])){
					Debug.LogError("Url encoded data malformed @ " + entry);
					dictionary.Clear();
					return false;
				}

				// Unescape the value.
				keyValuePair[1] = WWW.UnEscapeURL(keyValuePair[1]);

				// A key repeated in the input, or already present before Load, failed above.
				dictionary.Add(keyValuePair[0], keyValuePair[1]);
			}

			return true;
		}

		/*
		 * Sets the data from a key-value dictionary.
		 */
		public void SetFromDictionary(Dictionary<string, string> _dictionary) {

			// Copies, so later changes to the caller's dictionary do not affect this data.
			dictionary = new Dictionary<string, string>(_dictionary);
		}

		/*
		 * Returns the data as a key-value dictionary.
		 */
		public Dictionary<string, string> ToDictionary() {
			return new Dictionary<string, string>(dictionary);
		}

		/*
		 * Returns the data in it's string representation.
		 */
		public override string ToString () {

			// Reset the text
			fileText = string.Empty;
			// Rebuilt from scratch each call; entries come out in dictionary order.
			first = true;

			// Add text after text.
			foreach (KeyValuePair<string, string> entry in dictionary) {
				AddToFileText(entry.Key, entry.Value);
			}
			return fileText;
		}

		/*
		 * Helper function that adds text to the file
		 * according to the Url encoding.
		 */
		void AddToFileText(string key, string val) {
			fileText += first ? string.Empty : "&";
			// Only values are escaped; keys containing '&' or '=' would not load back.
			fileText += key + "=" + WWW.EscapeURL(val);
			first = false;
		}

	}
}
