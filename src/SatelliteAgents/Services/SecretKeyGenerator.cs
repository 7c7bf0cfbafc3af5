/*
 * Builds a random string of the requested length from 62 letters and digits using the
 * cryptographic random number generator.
 */
using System.Text;
using System.Security.Cryptography;

namespace RalteVex.FAS.SatelliteAgents.Services;

public class SecretKeyGenerator
{
    public static string GenerateRandomString(int length)
    {
        const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        StringBuilder stringBuilder = new StringBuilder(length);

        // A length of zero gives an empty string.
        for (int i = 0; i < length; i++)
        {
            stringBuilder.Append(chars[RandomNumberGenerator.GetInt32(chars.Length)]);
        }

        return stringBuilder.ToString();
    }
}
