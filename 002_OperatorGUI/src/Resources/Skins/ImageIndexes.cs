namespace FenvaLio.SightMax.OperatorGUIv3.Resources.Skins
{
	/// <summary>
	/// Indexes into the main window's 16x16 image list (the order MainForm.Init16x16ImageList adds the images in).
	/// </summary>
	internal enum ImageIndexes : byte
	{
		OperatorAdminBlack = 13,
		OperatorAdminRedNoQueue,
		OperatorAdminRed,
		OperatorAdminGreenNoQueue,
		OperatorAdminGreen,
		OperatorSiteAdminBlack,
		OperatorSiteAdminRedNoQueue,
		OperatorSiteAdminRed,
		OperatorSiteAdminGreenNoQueue,
		OperatorSiteAdminGreen,
		OperatorRegularBlack,
		OperatorRegularRedNoQueue,
		OperatorRegularRed,
		OperatorRegularGreenNoQueue,
		OperatorRegularGreen,
		BrowserIE = 32,
		BrowserFirefox,
		BrowserMozilla,
		BrowserNetscape,
		BrowserOpera,
		BrowserSafari,
		BrowserMaxthon
	}
}
