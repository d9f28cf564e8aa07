/*
 * Lists the item keys of each schema as static strings. Each field is named Schema_item, and its
 * value is just the item part. For example, Character_character2 holds "character2" and belongs to
 * the schema that GDESchemaKeys.Character names. The fields are static but not readonly, so
 * assigning one changes that key for every reader.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace GameDataEditor
{
		/// <summary>
		/// All members are static, so no instance is needed to read a key.
		/// </summary>
		public class GDEItemKeys
		{

		public GDEItemKeys()
		{
		}

		/// <summary>
		/// The three Character items, numbered 1 to 3.
		/// </summary>
		public static string Character_character1 = "character1";
		public static string Character_character2 = "character2";
		public static string Character_character3 = "character3";

		/// <summary>
		/// The only User item key.
		/// </summary>
		public static string User_my = "my";

		/// <summary>
		/// The only BestValue item key.
		/// </summary>
		public static string BestValue_myBest = "myBest";

		/// <summary>
		/// The Experience items take up the rest of the class: 70 keys in twelve numbered runs.
		/// This first run, light, goes from 1 to 11.
		/// </summary>
		public static string Experience_light1 = "light1";
		public static string Experience_light2 = "light2";
		public static string Experience_light3 = "light3";
		public static string Experience_light4 = "light4";
		public static string Experience_light5 = "light5";
		public static string Experience_light6 = "light6";
		public static string Experience_light7 = "light7";
		public static string Experience_light8 = "light8";
		public static string Experience_light9 = "light9";
		public static string Experience_light10 = "light10";
		public static string Experience_light11 = "light11";
		/// <summary>
		/// The killmonsters run counts 1 to 6.
		/// </summary>
		public static string Experience_killmonsters1 = "killmonsters1";
		public static string Experience_killmonsters2 = "killmonsters2";
		public static string Experience_killmonsters3 = "killmonsters3";
		public static string Experience_killmonsters4 = "killmonsters4";
		public static string Experience_killmonsters5 = "killmonsters5";
		public static string Experience_killmonsters6 = "killmonsters6";
		/// <summary>
		/// The gaingold run counts 1 to 10.
		/// </summary>
		public static string Experience_gaingold1 = "gaingold1";
		public static string Experience_gaingold2 = "gaingold2";
		public static string Experience_gaingold3 = "gaingold3";
		public static string Experience_gaingold4 = "gaingold4";
		public static string Experience_gaingold5 = "gaingold5";
		public static string Experience_gaingold6 = "gaingold6";
		public static string Experience_gaingold7 = "gaingold7";
		public static string Experience_gaingold8 = "gaingold8";
		public static string Experience_gaingold9 = "gaingold9";
		public static string Experience_gaingold10 = "gaingold10";
		/// <summary>
		/// The useprop run counts 1 to 6.
		/// </summary>
		public static string Experience_useprop1 = "useprop1";
		public static string Experience_useprop2 = "useprop2";
		public static string Experience_useprop3 = "useprop3";
		public static string Experience_useprop4 = "useprop4";
		public static string Experience_useprop5 = "useprop5";
		public static string Experience_useprop6 = "useprop6";
		/// <summary>
		/// The death run counts 1 to 6.
		/// </summary>
		public static string Experience_death1 = "death1";
		public static string Experience_death2 = "death2";
		public static string Experience_death3 = "death3";
		public static string Experience_death4 = "death4";
		public static string Experience_death5 = "death5";
		public static string Experience_death6 = "death6";
		/// <summary>
		/// The petupgrade run counts 1 to 4.
		/// </summary>
		public static string Experience_petupgrade1 = "petupgrade1";
		public static string Experience_petupgrade2 = "petupgrade2";
		public static string Experience_petupgrade3 = "petupgrade3";
		public static string Experience_petupgrade4 = "petupgrade4";
		/// <summary>
		/// The petlevelupfull run counts 1 to 3.
		/// </summary>
		public static string Experience_petlevelupfull1 = "petlevelupfull1";
		public static string Experience_petlevelupfull2 = "petlevelupfull2";
		public static string Experience_petlevelupfull3 = "petlevelupfull3";
		/// <summary>
		/// The singleflight run counts 1 to 6. It is separate from the singleflightsprint run that
		/// follows, even though the names share a prefix.
		/// </summary>
		public static string Experience_singleflight1 = "singleflight1";
		public static string Experience_singleflight2 = "singleflight2";
		public static string Experience_singleflight3 = "singleflight3";
		public static string Experience_singleflight4 = "singleflight4";
		public static string Experience_singleflight5 = "singleflight5";
		public static string Experience_singleflight6 = "singleflight6";
		/// <summary>
		/// The singleflightsprint run counts 1 to 4.
		/// </summary>
		public static string Experience_singleflightsprint1 = "singleflightsprint1";
		public static string Experience_singleflightsprint2 = "singleflightsprint2";
		public static string Experience_singleflightsprint3 = "singleflightsprint3";
		public static string Experience_singleflightsprint4 = "singleflightsprint4";
		/// <summary>
		/// The usespraygun key has a single entry.
		/// </summary>
		public static string Experience_usespraygun1 = "usespraygun1";
		/// <summary>
		/// The hightscore run counts 1 to 10. The value is spelled exactly as the field name, and
		/// lookups must match that spelling.
		/// </summary>
		public static string Experience_hightscore1 = "hightscore1";
		public static string Experience_hightscore2 = "hightscore2";
		public static string Experience_hightscore3 = "hightscore3";
		public static string Experience_hightscore4 = "hightscore4";
		public static string Experience_hightscore5 = "hightscore5";
		public static string Experience_hightscore6 = "hightscore6";
		public static string Experience_hightscore7 = "hightscore7";
		public static string Experience_hightscore8 = "hightscore8";
		public static string Experience_hightscore9 = "hightscore9";
		public static string Experience_hightscore10 = "hightscore10";
		/// <summary>
		/// The weaponfull run counts 1 to 3 and ends the Experience keys.
		/// </summary>
		public static string Experience_weaponfull1 = "weaponfull1";
		public static string Experience_weaponfull2 = "weaponfull2";
		public static string Experience_weaponfull3 = "weaponfull3";
	}

}
