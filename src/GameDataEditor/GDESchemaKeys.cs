/*
 * Names the four schemas as static strings; each matches the prefix of the GDEItemKeys field
 * names.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace GameDataEditor
{
		public class GDESchemaKeys
		{

		public GDESchemaKeys()
		{
		}

		public static string Character = "Character";

		public static string User = "User";

		public static string BestValue = "BestValue";

		public static string Experience = "Experience";
	}

}
