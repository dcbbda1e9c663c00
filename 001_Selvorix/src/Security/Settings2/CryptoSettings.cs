/*
 * Holds one set of key settings (a label, a source, an RSA key pair, symmetric key and vector
 * bytes, a strength, flags and a protection mode) and moves it to and from XML. The key and vector
 * load lazily through KeyLoader when first read. They are dropped whenever the source or strength
 * changes, so the next read reloads them.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Security.Settings2 {
	
	internal  class CryptoSettings {
		
		// Properties

		private string label;
		private string source;
		private RSACryptoServiceProvider provider;
		private int strength;
		private bool enabled;
		private byte[] key;
		private byte[] vector;
		private KeyProtection mode;
		private bool unbounded;

		/// <summary>
		/// Maps each known element name to a case number for ReadXml. It is built on first use and
		/// shared by all instances.
		/// </summary>
		private static Dictionary<string, int> elementIndex;

		public string GetLabel() { return label; }
		public void SetLabel(string o) { label = o; }
		public string GetSource() { return source; }

		/// <summary>
		/// Only a real change replaces the key pair and clears the key and vector. Setting the same
		/// value keeps them.
		/// </summary>
		public void SetSource(string o) {
			if (o != source) {
				source = o;
				provider = KeyXmlHelper.CreateProvider();
				
				// Need to wipe since they are invalid now.
				key = null;
				vector = null;
			}
		}

		public int GetStrength() { return strength; }

		public void SetStrength(int o) {
			
			// Accepted range is 7 to 63 inclusive. For example, 6 or 64 throws and 7 is kept.
			if (o < 7 || o > 63)
				throw new ArgumentOutOfRangeException("KeyLength", "Invalid KeySize");
			
			if (o != strength) {
				
				// Need to wipe since they are invalid now.
				key = null;
				vector = null;
				strength = o;
			}
		}

		public KeyProtection GetMode() {return mode;}
		public void SetMode(KeyProtection o) { mode = o; }

		public bool GetEnabled() { return enabled; }
		public void SetEnabled(bool o) { enabled = o; }

		public bool GetUnbounded() { return unbounded; }
		public void SetUnbounded(bool o) { unbounded = o; }

		public Int32 GetMaxLength() {
			if(!unbounded)
				return Int32.MaxValue;
			else
				return 65535;
		}

		internal RSACryptoServiceProvider GetProvider() { return provider; }

		/// <summary>
		/// When the field is null, KeyLoader.Load(this) runs first, and whatever the field holds
		/// afterwards is returned.
		/// </summary>
		internal byte[] GetKey() {
			if (key == null)
				KeyLoader.Load(this);
			return key;
		}
		internal void SetKey(byte[] o) { key = o; }	

		internal byte[] GetVector() {
			if (vector == null)
				KeyLoader.Load(this);
			return vector;
		}
		
		internal void SetVector(byte[] o) { vector = o; }

		public virtual void LoadXml(string o) {

			// Parses the string as an element fragment. DTDs are refused and no resolver is set,
			// so no external entities are fetched.
			System.Xml.XmlTextReader p = new System.Xml.XmlTextReader(o, System.Xml.XmlNodeType.Element, null);
			p.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
			p.XmlResolver = null;
			ReadXml(p);
			p.Close();
		}

		public virtual string ToXml(bool o) {
			System.IO.StringWriter p = new System.IO.StringWriter();
			System.Xml.XmlTextWriter s = new System.Xml.XmlTextWriter(p);
			WriteXml(s, o);
			// Closing the XML writer flushes it into the StringWriter before the text is read.
			s.Close();

			String x = p.ToString();
			p.Close();
			return x;
		}

		public virtual void ReadXml(System.Xml.XmlReader o) {

			// Each recognized child element is consumed by its case, and `continue` then moves on
			// to the next sibling. Elements may come in any order and may be left out.
			o.ReadStartElement();
			while (o.IsStartElement()) {
				string p;

				string s = o.Name;
				if (s != null) {
					if (elementIndex == null) {
						elementIndex = new Dictionary<string, int>(9) {
							{ Strings.StringTable.Get(738), 0 },
							{ Strings.StringTable.Get(764), 1 },
							{ Strings.StringTable.Get(798), 2 },
							{ Strings.StringTable.Get(824), 3 },
							{ Strings.StringTable.Get(858), 4 },
							{ Strings.StringTable.Get(894), 5 },
							{ Strings.StringTable.Get(920), 6 },
							{ Strings.StringTable.Get(962), 7 },
							{ Strings.StringTable.Get(990), 8 },
						};
					}
					int index;
					if (elementIndex.TryGetValue(s, out index)) {
						switch (index) {
						case 0:
							label = o.ReadElementString();
							continue;
						case 1:
							// Assigned straight to the field, so unlike SetSource this keeps the
							// current provider, key and vector.
							source = o.ReadElementString();
							continue;
						case 2:
							KeyXmlHelper.ReadProvider(provider, o, Strings.StringTable.Get(1020));
							continue;
						case 3:
							key = KeyXmlHelper.ReadBytes(o, Strings.StringTable.Get(1046));
							continue;
						case 4:
							vector = KeyXmlHelper.ReadBytes(o, Strings.StringTable.Get(1080));
							continue;
						case 5:
							// Int32.Parse and Boolean.Parse throw on malformed text, and
							// Enum.Parse throws on an unknown name.
							strength = Int32.Parse(o.ReadElementString(), System.Globalization.CultureInfo.InvariantCulture);
							continue;
						case 6:
							enabled = Boolean.Parse(o.ReadElementString());
							continue;
						case 7:
							mode = (KeyProtection)Enum.Parse(typeof(KeyProtection),o.ReadElementString());
							continue;
						case 8:
							unbounded = Boolean.Parse(o.ReadElementString());
							continue;
						}
					}
				}
				// Reached only for an element name not in the index. It throws with that name
				// formatted into the message.
				p =Strings.StringTable.Get(1116);
				throw new System.Security.XmlSyntaxException(String.Format(p, o.Name));
			}
			o.ReadEndElement();

		}

		public virtual void WriteXml(System.Xml.XmlWriter o, bool p) {
			
			o.WriteStartElement(Strings.StringTable.Get(1174));
			o.WriteElementString(Strings.StringTable.Get(1230), GetLabel());
			// The flag controls whether the source is written and is passed on to the provider
			// writer.
			if (p)
				o.WriteElementString(Strings.StringTable.Get(1256), GetSource());
			KeyXmlHelper.WriteProvider(GetProvider(), o,Strings.StringTable.Get(1290), p);
			// GetKey and GetVector may trigger a load through KeyLoader. Base64 conversion throws
			// if the result is null.
			o.WriteElementString(Strings.StringTable.Get(1316), Convert.ToBase64String(GetKey()));
			o.WriteElementString(Strings.StringTable.Get(1350), Convert.ToBase64String(GetVector()));
			o.WriteElementString(Strings.StringTable.Get(1386), GetStrength().ToString(System.Globalization.CultureInfo.InvariantCulture));
			// Enabled is written only when true, mode only when it is not None, and unbounded only
			// when false. ReadXml leaves a missing element's field unchanged.
			if (GetEnabled())
				o.WriteElementString(Strings.StringTable.Get(1412), GetEnabled().ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (GetMode() != KeyProtection.None)
				o.WriteElementString(Strings.StringTable.Get(1454), GetMode().ToString());
			if (!GetUnbounded())
				o.WriteElementString(Strings.StringTable.Get(1482), GetUnbounded().ToString(System.Globalization.CultureInfo.InvariantCulture));
			o.WriteEndElement();
		}

		// Constructors
		public CryptoSettings() {
			
			// The default strength is the lowest value SetStrength accepts.
			strength = 7;
			unbounded = true;

			// Initialize key pair
			provider = KeyXmlHelper.CreateProvider();
		}
	}
}
