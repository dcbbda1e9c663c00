using System;
using System.Security.Cryptography;
using System.Xml;

namespace Security.Settings2 {

	/// <summary>
	/// XML form of the key material in CryptoSettings: the RSA key pair as the text of its
	/// ToXmlString form, byte arrays as base64. Each name is that of the element read or written.
	/// </summary>
	internal static class KeyXmlHelper {

		internal static RSACryptoServiceProvider CreateProvider() {
			return new RSACryptoServiceProvider();
		}

		/// <summary>
		/// Loads the key pair written by WriteProvider into the given provider.
		/// </summary>
		internal static void ReadProvider(RSACryptoServiceProvider provider, XmlReader o, string name) {
			provider.FromXmlString(o.ReadElementString(name));
		}

		internal static byte[] ReadBytes(XmlReader o, string name) {
			return Convert.FromBase64String(o.ReadElementString(name));
		}

		/// <summary>
		/// The private part of the key pair is written only when includePrivate is true.
		/// </summary>
		internal static void WriteProvider(RSACryptoServiceProvider provider, XmlWriter o, string name, bool includePrivate) {
			o.WriteElementString(name, provider.ToXmlString(includePrivate));
		}
	}
}
