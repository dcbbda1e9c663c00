using System;
using System.Security.Cryptography;
using System.Text;

namespace Security.Settings2 {

	/// <summary>
	/// Builds the symmetric key and vector of a CryptoSettings from its source and strength.
	/// </summary>
	internal static class KeyLoader {

		// One block of AES, the cipher these keys are used with.
		private const int VectorLength = 16;

		private const int Iterations = 1000;

		/// <summary>
		/// The key is strength bytes and the vector 16 bytes, both drawn from PBKDF2
		/// (Rfc2898DeriveBytes) over the UTF-8 source with the source's SHA-256 hash as salt, so
		/// the same source and strength always give the same key and vector.
		/// </summary>
		internal static void Load(CryptoSettings o) {
			byte[] source = Encoding.UTF8.GetBytes(o.GetSource());
			byte[] salt;
			using (SHA256 hash = SHA256.Create())
				salt = hash.ComputeHash(source);
			using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(source, salt, Iterations)) {
				o.SetKey(derive.GetBytes(o.GetStrength()));
				o.SetVector(derive.GetBytes(VectorLength));
			}
		}
	}
}
