/*
 * iOS store data for the ad components. The numeric store id is checked on start, and site and
 * rate URLs are built from it.
 */
using UnityEngine;

using CyraTo.Common;
using CyraTo.Core;

namespace CyraTo.Platforms.Ios 
{
	public class IosExtra : AdUnitData
	{
		void Start()
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				GetStoreIdentifier();
		}

		public override string GetStoreIdentifier()
		{
			if (base.GetStoreIdentifier() == string.Empty)
            {
				Debug.LogError("Ios Store Identifier is empty");
			}
            else
            {
				long storeIdNumber = 0;
				// A valid id parses as a long and has exactly 10 characters. For example,
				// "123456789" has only 9 characters, so it is logged as an error.
				if (!long.TryParse(base.GetStoreIdentifier(), out storeIdNumber) || base.GetStoreIdentifier().Length != 10)
				{
					Debug.LogError("Ios Store Identifier not correction");
				}
			}

			// The value is returned unchanged even when the checks fail.
			return base.GetStoreIdentifier();
		}

		public override string GetUrlSite()
		{
			return "http://yovogames.com/ios/" + GetStoreIdentifier();
		}

		public override string GetUrlRate()
		{
			return "itms-apps://itunes.apple.com/app/id" + GetStoreIdentifier();
		}

		public override string GetUrlMoreGames()
		{
			// There is no more-games link on iOS.
			return string.Empty;
		}
	}


}
