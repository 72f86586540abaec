/*
 * Static helpers that each return a numeric string for use as an identifier, built from a new
 * Guid, a cryptographic random generator, the local clock, or a mix of these. The methods share no
 * state and can be called in any order.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Lorlaro.Selmedor.Utility
{
	public class UniqueNumber
	{     


		public static string UniqueRandomNumber()
		{
			// The Guid's hash code can be negative, which puts a minus sign first; a 14-digit
			// local timestamp, down to hundredths of a second, follows it.
			return Guid.NewGuid().GetHashCode().ToString() + DateTime.Now.ToString("yyMMddHHmmssff");  
		}

		private static int NextRandom(int numSeeds, int length)
		{
			byte[] randomBytes = new byte[length];

			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
		
			rng.GetBytes(randomBytes);
			rng.Dispose();

			uint randomResult = 0;

			for(int i=0; i < length; i++)
			{
				// Packs the bytes big-endian, so {0x01, 0x02} gives 258.
				randomResult |= Convert.ToUInt32(randomBytes[i]) << ((length-1-i) * 8);
			}

			// Maps the value into 1..numSeeds; for example, 258 % 10 + 1 = 9.
			return (int)(randomResult % numSeeds) + 1;    
		}

		public static string UniqueGuidNumber()
		{
			// Reads the first 8 of the Guid's 16 bytes as a signed long, so the result can be
			// negative.
			return BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0).ToString();
		}

		public static string UniqueSecurityNumber()
		{
			byte[] data=new byte[8];

			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

			rng.GetBytes(data);
			rng.Dispose();

			return BitConverter.ToInt64(data, 0).ToString();
		}
		
		public static string UniqueHibernateNumber()
		{
			byte[] guidArray = Guid.NewGuid().ToByteArray();

			DateTime baseDate = new DateTime(1900, 1, 1);
			DateTime now = DateTime.Now;

			TimeSpan days = new TimeSpan(now.Ticks - baseDate.Ticks);
			TimeSpan timeOfDay = now.TimeOfDay;

			byte[] daysArray = BitConverter.GetBytes(days.Days);
			byte[] timeArray = BitConverter.GetBytes(
				(long)(timeOfDay.TotalMilliseconds / 3.333333));

			Array.Reverse(daysArray);
			Array.Reverse(timeArray);

			// After the reversals, bytes 10-11 get the low two bytes of the day count and bytes
			// 12-15 get the low four bytes of the time value; 1000 ms into the day gives 1000 /
			// 3.333333 ≈ 300.
			Array.Copy(daysArray, daysArray.Length - 2, guidArray, guidArray.Length - 6, 2);
			Array.Copy(timeArray, timeArray.Length - 4, guidArray, guidArray.Length - 4, 4);
			
			Guid g = new Guid(guidArray);

			// Reads bytes 0-7 of the rebuilt Guid, while the date and time bytes sit at 10-15.
			return BitConverter.ToInt64(g.ToByteArray(), 0).ToString();
		}
		
	}
}
