/*
 * Downloads a settings XML from a fixed server URL and copies its values into PlayerPrefs, at most
 * once per throttle window. LoadingXml compares the current time, shifted by updateRag minutes,
 * with the time saved under "getSettingXmlTime". It returns early when the saved time is later.
 * Otherwise it saves the current time and loads the document with DTDs prohibited. For each known
 * element under "settings" it reads the first match: numeric values are saved with SetInt only
 * when int.TryParse succeeds, and text values with SetString. Several text keys change case when
 * saved, such as bannermode to "BannerMode".
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

public class LoadXml : MonoBehaviour
{
	private	string	XMLFilePath;
	//バージョン
	private	string VERSION ;
	/// <summary>
	/// These int fields only receive int.TryParse results, which are then copied into PlayerPrefs
	/// under the same names.
	/// </summary>
	private	int actadRate ;
	
	private	int escapeiconmode ;
	
	private int reviewdisp ;
	
	private	int ewallmode;
	private	int ewallrate;
	
	private string adEnable  ;
	private string bannermode  ; //広告表示可否
	
	private string bigbannermode  ; //広告表示可否
	
	private string iconadmode  ;	//広告表示可否
	private string wallmode  ;	//広告表示可否
	
	private string onpausead  ;
	
	private	int colliderpos ;
	private	int toolpos;
	
	/// <summary>
	/// Minutes added to the current time before the throttle check. With -1, a fetch is skipped
	/// only while the last one is under a minute old.
	/// </summary>
	private	int updateRag = -1;
	
	private XmlDocument doc;
	private XmlNodeList nodeListtext;
	private bool initCheckFlg;
	void LoadingXml(){
		XMLFilePath = "http://game-server.example/urashima/init_and.php";
		
		Debug.Log("XMLFilePath"+XMLFilePath);
		
		Debug.Log("XMLFilePath"+XMLFilePath);
		Debug.Log("LoadXml:before_15min="+DateTime.Now.AddMinutes(updateRag).ToString());
		// On first run the key is absent, and the year-2000 default makes the comparison below
		// pick an update.
		Debug.Log("LoadXml:prefsdate="+DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime","01/01/2000 00:00:00")));
		Debug.Log("compeaaaaaaaaaa="+DateTime.Compare( DateTime.Now.AddMinutes(updateRag),DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime","01/01/2000 00:00:00")) ));
		// Example: saved 12:00:30, now 12:01:00. Shifted by -1 minute that gives 12:00:00, which
		// is earlier than the saved time, so the result is negative and nothing is fetched.
		if(DateTime.Compare( DateTime.Now.AddMinutes(updateRag),DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime","01/01/2000 00:00:00")) ) < 0 ){
			Debug.Log(" LoadXml:dont update");
			return;
		}
		else{
			Debug.Log("LoadXml:start update");
		}
		// The time is saved before the download, so a load or parse that throws still counts as a
		// fetch for the throttle.
		PlayerPrefs.SetString("getSettingXmlTime",DateTime.Now.ToString());
		doc = new XmlDocument();
		XmlReaderSettings settings = new XmlReaderSettings();
		// With DTDs prohibited, a response that contains one makes the reader throw instead of
		// processing it.
		settings.ProhibitDtd = true;
		// XmlReader.Create with a URL string fetches synchronously, so this call blocks until the
		// response has been read.
		using(XmlReader reader = XmlReader.Create(XMLFilePath, settings)){
			doc.Load(reader);
		}
		
		// Every lookup reads index 0 without a count check, so each element is required. A missing
		// one gives null here, InnerText throws, and the keys after it are not saved.
		nodeListtext = doc.SelectNodes("settings/actadrate");
		Debug.Log("actadRate="+nodeListtext[0].InnerText);
		// If parsing fails, the stored PlayerPrefs value is left as it was.
		if(int.TryParse(nodeListtext[0].InnerText,out actadRate)){
				PlayerPrefs.SetInt("actadRate",actadRate);
		}
		
		nodeListtext = doc.SelectNodes("settings/actadpackage");
		Debug.Log("actadPackage="+nodeListtext[0].InnerText);
			// The package text is saved as is, with no parsing.
			PlayerPrefs.SetString("actadPackage",nodeListtext[0].InnerText);
		
		nodeListtext = doc.SelectNodes("settings/escapeiconmode");
		Debug.Log("escapeiconmode="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText,out escapeiconmode)){
				PlayerPrefs.SetInt("escapeiconmode",escapeiconmode);
		}
		
		nodeListtext = doc.SelectNodes("settings/reviewdisp");
		Debug.Log("reviewdisp="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText,out reviewdisp)){
				PlayerPrefs.SetInt("reviewdisp",reviewdisp);
		}
		nodeListtext = doc.SelectNodes("settings/reviewurl");
		Debug.Log("reviewurl="+nodeListtext[0].InnerText);
		// An empty element yields an empty string here, and that string is saved as is.
		if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString("reviewurl",nodeListtext[0].InnerText);
		}
		nodeListtext = doc.SelectNodes("settings/lineurl");
		Debug.Log("lineurl="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString("lineurl",nodeListtext[0].InnerText);
		}
		
		
		
		nodeListtext = doc.SelectNodes("settings/adenable");
		Debug.Log("adEnable="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString("adEnable",nodeListtext[0].InnerText);
		}
		nodeListtext = doc.SelectNodes("settings/bannermode");
		Debug.Log("bannermode="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText != null){
				// Saved under "BannerMode", not the lowercase element name; the other ad mode keys
				// below follow the same pattern.
				PlayerPrefs.SetString("BannerMode",nodeListtext[0].InnerText);
		}
		nodeListtext = doc.SelectNodes("settings/bigbannermode");
		Debug.Log("bigbannermode="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString("BigBannerMode",nodeListtext[0].InnerText);
		}
		nodeListtext = doc.SelectNodes("settings/iconadmode");
		Debug.Log("iconadmode="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString("IconadMode",nodeListtext[0].InnerText);
		}
		nodeListtext = doc.SelectNodes("settings/wallmode");
		Debug.Log("wallmode="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString("WallMode",nodeListtext[0].InnerText);
		}
		nodeListtext = doc.SelectNodes("settings/onpausead");
		Debug.Log("onpausead="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString("OnPauseAd",nodeListtext[0].InnerText);
		}
		
		nodeListtext = doc.SelectNodes("settings/colliderpos");
		Debug.Log("colliderpos="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText,out colliderpos)){
				PlayerPrefs.SetInt("colliderpos",colliderpos);
		}
		
		// ewallmode and ewallrate are parsed and saved separately, so one can update while the
		// other keeps its old value.
		nodeListtext = doc.SelectNodes("settings/ewallmode");
		Debug.Log("ewallmode="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText,out ewallmode)){
				PlayerPrefs.SetInt("ewallmode",ewallmode);
		}
		
		nodeListtext = doc.SelectNodes("settings/ewallrate");
		Debug.Log("ewallrate="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText,out ewallrate)){
				PlayerPrefs.SetInt("ewallrate",ewallrate);
		}
		
		nodeListtext = doc.SelectNodes("settings/toolpos");
		Debug.Log("toolpos="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText,out toolpos)){
				PlayerPrefs.SetInt("toolpos",toolpos);
		}
		
	}
}
