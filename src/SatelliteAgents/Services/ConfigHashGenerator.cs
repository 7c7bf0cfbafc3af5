/*
 * Hashes a string's UTF-8 bytes with SHA-256 and returns lowercase hex, two characters per byte,
 * so each result is 64 characters long.
 */
using System.Security.Cryptography;
using System.Text;

namespace RalteVex.FAS.SatelliteAgents.Services
{
	public class ConfigHashGenerator
	{
		public static string GetHash(string input)
		{
			using (SHA256 sha256 = SHA256.Create())
			{
				byte[] bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));

				StringBuilder builder = new();

				for (int i = 0; i < bytes.Length; i++)
				{
					builder.Append(bytes[i].ToString("x2"));
				}

				return builder.ToString();
			}
		}
	}
}
