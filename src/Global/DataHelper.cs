// Checksums of save data (the MD5 the cloud-save list keeps for each file).
public static class DataHelper
{
	public static string GetMD5HashFromByteArry(byte[] data)
	{
		byte[] h = System.Security.Cryptography.MD5.HashData(data ?? new byte[0]);
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (byte b in h) {
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
}
