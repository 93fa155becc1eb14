/*
 * Drives a Chrome browser through Selenium to publish an Android app on the Google Play developer
 * console, logging progress to the Unity console. Publish opens one ChromeDriver and hands it in
 * turn to Login, CreateApplication, UploadAPK, PricingAndDistribution, PopulateStoreListing and
 * GoLive; each step relies on the session and page state left by the one before, so that order
 * matters. Most steps open the console URL plus a page fragment and the app's package suffix, wait
 * for a known label or button, then fill fields found by XPath or CSS. Hidden file inputs are
 * first made visible by injected JavaScript, then given local paths under
 * Application.dataPath/AppStore. Fixed pauses come from waiting on a condition that never holds
 * and swallowing the timeout.
 */
using UnityEngine;
using System;


using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using OpenQA.Selenium.Chrome;


/// <summary>
/// Publish and every step method are static, so callers use them without creating an instance.
/// </summary>
public class GooglePlay{

	string currentApp = "Autogenerate";
	
	public GooglePlay()
	{
	}

	public static string loginPage = "https://accounts.google.com/ServiceLogin";
	/// <summary>
	/// Page addresses are built as baseURl + fragment + appPrefix + app, e.g. app "x" with apkPage
	/// yields a URL ending in "#ApkPlace:p=com.ValleRel.x".
	/// </summary>
	public static string baseURl = "https://play.google.com/apps/publish/v2/?dev_acc=YOUR_DEVELOPER_ACCOUNT_ID&pli=1";
	static string apkPage = "#ApkPlace";
	static string marketPage = "#MarketListingPlace";
	static string pricingPage = "#PricingPlace";
    /// <summary>
    /// Typed into the sign-in form by Login.
    /// </summary>
    static string username = "publisher@mail.example";
	static string password = "YOUR_PASSWORD";
	static string appPrefix = ":p=com.ValleRel.";
		
	/// <summary>
	/// appName selects the package in console URLs, humanReadableName is typed as the title, and
	/// description goes into the store listing text area.
	/// </summary>
	public static void Publish(string appName,string humanReadableName, string description)
	{
		ChromeOptions options = new ChromeOptions ();
		options.AddArgument ("--start-maximized");           
		IWebDriver driver = new ChromeDriver (options);
		
		try
		{
			// Later steps assume this sign-in has completed; Login itself does not wait for it.
			Login(driver);
			CreateApplication(driver,humanReadableName);
			// alreadyOnPage is true because CreateApplication ends on the upload screen after
			// clicking 'Upload APK', so no navigation is needed.
			UploadAPK(driver,appName,true);
			PricingAndDistribution(driver, appName);
			PopulateStoreListing(driver,appName, humanReadableName, description);	
			GoLive(driver,appName);
		}
		finally
		{
			// Runs even when a step throws, so the browser closes while the exception still
			// propagates to the caller.
			driver.Quit ();
		}
	}
	
	/// <summary>
	/// Fills the Email and Passwd fields and submits the form that holds the password field.
	/// </summary>
	public static void Login(IWebDriver driver)
	{	
		driver.Navigate ().GoToUrl (loginPage);
		driver.FindElement (By.Id ("Email")).SendKeys (username);
		driver.FindElement (By.Id ("Passwd")).SendKeys (password);
		driver.FindElement (By.Id ("Passwd")).Submit ();
	}
	
	/// <summary>
	/// Opens the console, clicks 'Add new', types the title, clicks 'Upload APK' and waits up to 10
	/// seconds for a div containing 'Upload'.
	/// </summary>
	public static void CreateApplication(IWebDriver driver, string humanReadableName)
	{
		driver.Navigate ().GoToUrl (baseURl);
		
		
		WebDriverWait wait = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
		wait.Until (d => d.FindElement (By.XPath ("(//button/div[contains(text(),'Add new')])")));
		
		driver.FindElement (By.XPath ("(//button/div[contains(text(),'Add new')])")).Click ();
		
		wait = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
		wait.Until (d => d.FindElement (By.XPath ("(//button/div[contains(text(),'Add new')])")));

		
		// A fixed 2-second pause: the predicate is always false, so Until throws after the timeout
		// and the catch logs it; the bare catch also swallows any other exception here.
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (2));
			wait2.Until(d => false);
		}
		catch { 
			Debug.Log("time's up"); 
		}
		
		// FindElement returns the first input in document order matching //div/div/input, and that
		// is where the title is cleared and typed.
		driver.FindElement (By.XPath ("//div/div/input")).Clear ();
		driver.FindElement (By.XPath ("//div/div/input")).SendKeys (humanReadableName);
		driver.FindElement (By.XPath ("(//button/div[contains(text(),'Upload APK')])")).Click ();
		
		wait = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
		wait.Until (d => d.FindElement (By.XPath ("(//div[contains(text(),'Upload')])")));
		
		
		
		
		Debug.Log ("Create application now");
		
	}
	
	/// <summary>
	/// When alreadyOnPage is false it first navigates to the app's APK page and waits for an Upload
	/// button; either way it then opens the first-upload dialog and sends the APK file.
	/// </summary>
	public static void UploadAPK(IWebDriver driver, string app, bool alreadyOnPage = false)
	{
		if (alreadyOnPage == false)
		{
			driver.Navigate ().GoToUrl (baseURl + apkPage + appPrefix + app);
			WebDriverWait wait = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
			wait.Until (d => d.FindElement (By.XPath ("(//button/div[contains(text(),'Upload')])")));
			
		}
		
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (2));
			wait2.Until(d => false);
		}
		catch { 
			Debug.Log("time's up"); 
		}
		
		driver.FindElement (By.XPath ("(//button/div[contains(text(),'Upload your first')])")).Click ();
		
		WebDriverWait wait3 = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
		wait3.Until (d => d.FindElement (By.XPath ("(//input[@type='file'])[1]")));
		
		// Takes the first file input in document order and forces it displayed at 10x200 px with a
		// red border, so it is shown on the page when SendKeys targets it.
		string javascript2show = "var iterator = document.evaluate(\"//input[@type='file']\", document, null, XPathResult.ORDERED_NODE_ITERATOR_TYPE, null );" +
			"var thisNode = iterator.iterateNext();" +
				"thisNode.style.visibility = 'visible'; thisNode.style.display = 'block'; " +
				"thisNode.style.height = \"200px\"; thisNode.style.width = \"10px\"; " +
				"thisNode.style.opacity = 1; thisNode.style.border = '1px solid red';";
		
		
		Debug.Log(javascript2show);
		
		IJavaScriptExecutor js = driver as IJavaScriptExecutor;
		js.ExecuteScript(javascript2show);
		
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (4));
			wait2.Until(d => false);
		}
		catch { 
			Debug.Log("time's up"); 
		}
		
		Debug.Log("here");
		// The file sent is Application.dataPath/AppStore/slots.apk for every value of app.
		driver.FindElement (By.XPath ("(//input[@type='file'])[1]")).SendKeys(Application.dataPath+"/AppStore/slots.apk");
		
		// Allows up to 600 seconds (10 minutes) for the upload, ending when an 'Upload new APK'
		// button appears.
		wait3 = new WebDriverWait (driver, TimeSpan.FromSeconds (600));
		wait3.Until (d => d.FindElement (By.XPath ("(//button/div[contains(text(),'Upload new APK')])")));
		
		
		
		
		
	}
	
	/// <summary>
	/// Fills title and description into the first gwt text box and text area, chooses select
	/// options, ticks the first checkbox, uploads icon and two screenshots, then saves.
	/// </summary>
	public static void PopulateStoreListing(IWebDriver driver, string app, string humanReadableName, string description)
	{
		
		driver.Navigate ().GoToUrl (baseURl + marketPage + appPrefix + app);
		WebDriverWait wait = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
		wait.Until (d => d.FindElement (By.XPath ("(//label[contains(text(),'Not submitting')])")));
		
		driver.FindElement (By.CssSelector ("input.gwt-TextBox")).Clear();
		driver.FindElement (By.CssSelector ("input.gwt-TextBox")).SendKeys(humanReadableName);
		
		driver.FindElement (By.CssSelector ("textarea.gwt-TextArea")).Clear();
		driver.FindElement (By.CssSelector ("textarea.gwt-TextArea")).SendKeys (description);
		
		// Option text is sent to the first three selects matched by these selectors: Games, then
		// Cards, then Medium.
		driver.FindElement(By.CssSelector("select.gwt-ListBox")).SendKeys("Games");
		driver.FindElement (By.XPath ("//div[2]/div/select")).SendKeys ("Cards");
		driver.FindElement (By.XPath ("//div[2]/div/div/select")).SendKeys ("Medium");
		
		IWebElement thisRatingElement = driver.FindElement (By.XPath ("(//input[@type=\"checkbox\"])"))	;
		thisRatingElement.Click();
		
		

		
		// Reveals the first, second and third file inputs in turn, each time re-running the XPath
		// and stepping the iterator one node further; the appended script hides the block around
		// the 'English' button.
		string tempJS = "var iterator = document.evaluate(\"//input[@type='file']\", document, null, XPathResult.ORDERED_NODE_ITERATOR_TYPE, null );" +
			"var thisNode = iterator.iterateNext();" +
			"thisNode.style.visibility = 'visible'; thisNode.style.display = 'block'; " +
				"thisNode.style.height = \"200px\"; thisNode.style.width = \"10px\"; " +
				"thisNode.style.opacity = 1; thisNode.style.border = '1px solid red';" +
				
				"var iterator = document.evaluate(\"//input[@type='file']\", document, null, XPathResult.ORDERED_NODE_ITERATOR_TYPE, null );" +
				"var thisNode = iterator.iterateNext(); " +
				"thisNode = iterator.iterateNext();" +
				"thisNode.style.visibility = 'visible'; thisNode.style.display = 'block';" +
				"thisNode.style.height = \"200px\"; thisNode.style.width = \"200px\"; " +
				"thisNode.style.opacity = 1; thisNode.style.border = '1px solid red';" +
				
				"var iterator = document.evaluate(\"//input[@type='file']\", document, null, XPathResult.ORDERED_NODE_ITERATOR_TYPE, null );" +
				"var thisNode = iterator.iterateNext(); " +
				"thisNode = iterator.iterateNext(); " +
				"thisNode = iterator.iterateNext();" +
				"thisNode.style.visibility = 'visible'; thisNode.style.display = 'block';" +
				"thisNode.style.height = \"200px\"; thisNode.style.width = \"200px\"; " +
				"thisNode.style.opacity = 1; thisNode.style.border = '1px solid red';" +
				JSToDisableByXPath("//div/div[div/div[div[button[div[contains(text(),\'English\')]]]]]")
				;
		
		
		Debug.Log(tempJS);
		
		IJavaScriptExecutor js = driver as IJavaScriptExecutor;
		js.ExecuteScript(tempJS);
		
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (4));
			wait2.Until(d => false);
		}
		catch { 
			Debug.Log("time's up"); 
		}

		Debug.Log("here");
		// XPath indices are 1-based: input 3 receives the icon, inputs 1 and 2 the screenshots, so
		// the inputs' order on the page decides which file goes where.
		driver.FindElement (By.XPath ("(//input[@type='file'])[3]")).SendKeys(Application.dataPath+"/AppStore/icon.png");
		driver.FindElement (By.XPath ("(//input[@type='file'])[1]")).SendKeys (Application.dataPath+"/AppStore/shot1.png");
		driver.FindElement (By.XPath ("(//input[@type='file'])[2]")).SendKeys (Application.dataPath+"/AppStore/shot2.png");
		// Shows the first h3 on the page again once the files have been sent.
		js.ExecuteScript (JSToEnableByXPath("//h3"));

		
		
		// Polls images 3, 5 and 9 in document order for up to 20 seconds each until their src is
		// not empty; on timeout it logs and rethrows, which ends Publish through its finally
		// block.
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (20));
			wait2.Until(d => {
				Debug.Log(driver.FindElement (By.XPath ("(//img)[3]")).GetAttribute("src"));
				return driver.FindElement (By.XPath ("(//img)[3]")).GetAttribute("src") != string.Empty;
			});
		}
		catch { 
			Debug.Log("wait failed"); 
			throw;
		}
		
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (20));
			wait2.Until(d => {
				Debug.Log(driver.FindElement (By.XPath ("(//img)[5]")).GetAttribute("src"));
				return driver.FindElement (By.XPath ("(//img)[5]")).GetAttribute("src") != string.Empty;
			});
		}
		catch { 
			Debug.Log("wait failed"); 
			throw;
		}
		
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (20));
			wait2.Until(d => {
				Debug.Log(driver.FindElement (By.XPath ("(//img)[9]")).GetAttribute("src"));
				return driver.FindElement (By.XPath ("(//img)[9]")).GetAttribute("src") != string.Empty;
			});
		}
		catch { 
			Debug.Log("wait failed"); 
			throw;
		}
		
		
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (3));
			wait2.Until(d => false);
		}
		catch { 
			Debug.Log("time's up"); 
		}
		
		// Saves the listing and waits up to 30 seconds for a span containing 'Your application'.
		driver.FindElement (By.XPath ("//button/div[contains(text(),'Save')]")).Click ();
		
		wait = new WebDriverWait (driver, TimeSpan.FromSeconds (30));
		wait.Until (d => d.FindElement (By.XPath ("//span[contains(text(),'Your application')]")));
		Debug.Log("Store listing done");
	}
	
	/// <summary>
	/// Clicks, in this order, 'Select all countries', the Korea entry, 'Do not promote', one input
	/// chosen by position, and the acknowledgement, then saves.
	/// </summary>
	public static void PricingAndDistribution(IWebDriver driver, string app)
	{
		driver.Navigate ().GoToUrl (baseURl + pricingPage + appPrefix + app);
		WebDriverWait wait = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
		wait.Until (d => d.FindElement (By.XPath ("(//label[contains(text(),'Select all countries')])")));
		
		driver.FindElement (By.XPath ("//label[contains(text(),'Select all countries')]")).Click();
		driver.FindElement (By.XPath ("//label[contains(text(),'Korea')]")).Click ();
		driver.FindElement (By.XPath ("//label[contains(text(),'Do not promote')]")).Click ();
		// Picks the 143rd input in document order, so any change in the number of inputs on the
		// page shifts which control gets clicked.
		driver.FindElement (By.XPath ("(//input)[143]")).Click ();
		driver.FindElement (By.XPath ("//label[contains(text(),'I acknowledge that')]")).Click ();
		
		driver.FindElement (By.XPath ("//button/div[contains(text(),'Save')]")).Click ();
		wait = new WebDriverWait (driver, TimeSpan.FromSeconds (30));
		wait.Until (d => d.FindElement (By.XPath ("//span[contains(text(),'Your application')]")));
		Debug.Log("pricing done");
	}
	
	/// <summary>
	/// Does not navigate; it works on the page left by PopulateStoreListing, clicking 'Ready to
	/// publish' and then 'Publish this app' with no wait between the two clicks.
	/// </summary>
	public static void GoLive(IWebDriver driver, string app)
	{
		WebDriverWait wait = new WebDriverWait (driver, TimeSpan.FromSeconds (10));
		wait.Until (d => d.FindElement (By.XPath ("//button/div[contains(text(),'Ready to publish')]")));

		driver.FindElement (By.XPath ("//button/div[contains(text(),'Ready to publish')]")).Click ();
		driver.FindElement (By.XPath ("//span[contains(text(),'Publish this app')]")).Click ();
		
		try { 
			WebDriverWait wait2 = new WebDriverWait (driver, TimeSpan.FromSeconds (20));
			// Succeeds once a span containing 'Your application has been' appears within 20
			// seconds; otherwise it logs and rethrows.
			wait2.Until(d => d.FindElement(By.XPath ("//span[contains(text(),'Your application has been')]")));
		}
		catch { 
			Debug.Log("publish failed"); 
			throw;
		}
		
		
		
		Debug.Log("done publishing");
	}
	
	/// <summary>
	/// Builds a script that hides the first node matching xpath; xpath is placed inside double
	/// quotes, so it must not contain one, and if nothing matches thisNode is null and the script
	/// fails.
	/// </summary>
	public static string JSToDisableByXPath(string xpath)
	{
		return "var iterator = document.evaluate(\"" + xpath +"\", document, null, XPathResult.ORDERED_NODE_ITERATOR_TYPE, null );" +
			"var thisNode = iterator.iterateNext(); " +
				"thisNode.style.visibility = 'hidden'; thisNode.style.display = 'none';";
	}
	
	/// <summary>
	/// Mirrors JSToDisableByXPath, setting the first match to visible with display block.
	/// </summary>
	public static string JSToEnableByXPath(string xpath)
	{
		return "var iterator = document.evaluate(\"" + xpath +"\", document, null, XPathResult.ORDERED_NODE_ITERATOR_TYPE, null );" +
			"var thisNode = iterator.iterateNext(); " +
				"thisNode.style.visibility = 'visible'; thisNode.style.display = 'block';";
	}
}
