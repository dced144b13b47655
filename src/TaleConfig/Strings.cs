/*
 * Abstract base for localized text tables. Each subclass supplies jagged arrays, one per topic,
 * and each public getter returns the row at the given index of its topic's table. An index outside
 * the table throws IndexOutOfRangeException, since the lookup does no range check. NEWLINE is the
 * line-break marker that the text uses.
 */
namespace TaleConfig
{
	public abstract class Strings
	{
		public static readonly string NEWLINE = "<br>";

		protected Strings ()
		{
		}

		/*----------------------------
		 * Methods to be implemented
		 *------------------------------*/

		protected abstract string[][] GetArrayHowItWorks();
		protected abstract string[][] GetArrayCredits();
		protected abstract string[][] GetArrayLanguages();
		protected abstract string[][] GetArrayForParents();
		protected abstract string[][] GetSocialNetworksShare();
		
		/*----------------------------
		 * Methods that do work
		 *------------------------------*/
		 
		public string[] GetLocalizedCreditsString(int index)
		{
			return GetIndexedLocalizedArray(GetArrayCredits(),index);
		}
		
		public string[] GetLocalizedHowItWorksString(int index)
		{
			return GetIndexedLocalizedArray(GetArrayHowItWorks(),index);
		}
		
		public string[] GetLozalizedLanguageStrings(int index)
		{
			return GetIndexedLocalizedArray(GetArrayLanguages(),index);
		}
		
		public string[] GetLocalizedForParentsString(int index)
		{
			return GetIndexedLocalizedArray(GetArrayForParents(),index);
		}

		public string[] GetLocalizedSocialNetworksShareString(int index)
		{
			return GetIndexedLocalizedArray(GetSocialNetworksShare(),index);
		}
		
		/*---------------------------
		 * Private Methods
		 -----------------------------*/
		private string[] GetIndexedLocalizedArray(string[][] array, int index)
		{
			return array[index];							
		}	 
	}
}
