namespace Security.Settings2 {

	/// <summary>
	/// How the key material of a CryptoSettings is protected; None, the default, is the only mode.
	/// </summary>
	internal enum KeyProtection {
		None
	}
}
