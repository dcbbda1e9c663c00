/*
 * Holds a license key together with its decrypted payload and an integer code, and exposes
 * licensee, product, expiry and trial fields read from that payload. Every getter calls
 * ParsePayload afresh, which reads length-prefixed fields in a fixed order into a Hashtable, so a
 * malformed payload throws on each access rather than once at construction.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;

namespace Licensing
{
	/// <summary>
	/// native license checker
	/// </summary>
	internal class LicenseInfo : License
	{
		public override string LicenseKey
		{
			get { return licenseKey; }
		}
		public string GetLicenseeName()
		{
			Hashtable ht = ParsePayload();
			return (string)ht["encryptedData"];
		}
		public DateTime GetExpiryDate()
		{
			Hashtable ht = ParsePayload();
			string dtb = (string)ht["expiry"];
			// The expiry field holds a decimal Int64 that DateTime.FromBinary turns back into a
			// DateTime, including its Kind.
			DateTime expiry = DateTime.FromBinary(Int64.Parse(dtb));
			return expiry;
		}
		public string GetProductName()
		{
			Hashtable ht = ParsePayload();
			// 製品コード
			return (string)ht["productCode"];
		}
		public string GetLicenseeEmail()
		{
			Hashtable ht = ParsePayload();
			return (string)ht["quoteCode"];
		}
		public string GetLicenseeCompany()
		{
			Hashtable ht = ParsePayload();
			return (string)ht["keyCheck"];
		}
		public bool IsTrialLicense()
		{
			Hashtable ht = ParsePayload();
			return Boolean.Parse(ht["lisenceMode"].ToString());
		}
		public bool IsExpired()
		{
			// Compares with the local clock, so the license counts as expired only once the
			// current time is strictly past the stored expiry.
			return DateTime.Now > GetExpiryDate();
		}
		string licenseKey;
		int appCode;
		string licenseKeyDecrypted;
		internal LicenseInfo(string key_, int appCode_, string decryptedKey_)
		{
			licenseKey = key_;
			appCode = appCode_;
			licenseKeyDecrypted = decryptedKey_;
		}
		internal string GetPayload()
		{
			return licenseKeyDecrypted;
		}
		/// <summary>
		/// Each field is a four-digit decimal length followed by that many characters; for example
		/// "0003abc0002P1" gives encryptedData "abc", then at index 7 reads "0002" and productCode
		/// "P1". After five such fields, keyCheck takes everything from two characters past the
		/// last field. Non-digit lengths throw FormatException and a short payload throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		internal Hashtable ParsePayload()
		{
			Hashtable ht = new Hashtable();
			int index = 0;
			// 暗号化されたライセンスデータ
			int length = Int32.Parse(GetPayload().Substring(index, 4));
			ht["encryptedData"] = GetPayload().Substring(4, length);
			index += 4 + length;
			// 製品コード
			length = Int32.Parse(GetPayload().Substring(index, 4));
			ht["productCode"] = GetPayload().Substring(index + 4, length);
			index += 4 + length;
			// ライセンスの有効期限
			length = Int32.Parse(GetPayload().Substring(index, 4));
			ht["expiry"] = GetPayload().Substring(index + 4, length);
			index += 4 + length;
			// 見積もり番号
			length = Int32.Parse(GetPayload().Substring(index, 4));
			ht["quoteCode"] = GetPayload().Substring(index + 4, length);
			index += 4 + length;
			//ライセンスの有効期限の有無
			length = Int32.Parse(GetPayload().Substring(index, 4));
			ht["lisenceMode"] = GetPayload().Substring(index + 4, length);
			index += 4 + length;
			// キーチェックビット
			ht["keyCheck"] = GetPayload().Substring(index + 2);
			// 結果を返却
			return ht;
		}
		public int GetLicenseCount()
		{
			return appCode;
		}
		public override void Dispose()
		{
		}
	}
}
