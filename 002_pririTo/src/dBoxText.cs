/*
 * Fills static per-language tables that map text IDs to dialog strings, and looks them up by the
 * current language ID. Awake clears and refills all three dictionaries, so a second Awake does not
 * hit duplicate-key errors from Add. labelTexts maps language 0 to the German table and 1 to the
 * English table, holding references to those same dictionary objects. Bracketed tokens such as
 * [gems], [coins] and [reward] stay in the text for later substitution. Line breaks are written as
 * \n inside the strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class dBoxText : MonoBehaviour {

	/// <summary>
	/// Static, so every instance and every scene shares the same contents.
	/// </summary>
	public static Dictionary<string, string> labelTexts_en = new Dictionary<string, string>();
	public static Dictionary<string, string> labelTexts_de = new Dictionary<string, string>();
	/// <summary>
	/// Holds references, not copies, so clearing labelTexts_de also empties labelTexts[0].
	/// </summary>
	public static Dictionary<int, Dictionary<string, string>> labelTexts = new Dictionary<int, Dictionary<string, string>>();

	void Awake(){
		
DiagnosticManager.AwakeBegin(this);
		
		
		// All three are cleared first. Without this, the Add calls below would throw
		// ArgumentException on keys that already exist from an earlier Awake.
		labelTexts_de.Clear();
		labelTexts_en.Clear();
		labelTexts.Clear();
		
		//German
		
		labelTexts_de.Add("rate", "Wenn du Hedgy magst, bewerte bitte!");
		labelTexts_de.Add("restartArcade", "Bist du sicher,\ndass du das Spiel neustarten willst?");
		labelTexts_de.Add("buyGrabUpgrade", "Hey, lass uns das\nGrab - Upgrade im Shop besorgen!");
		labelTexts_de.Add("miniGamesLocked", "Sammle 20 Münzen um den\nMini Games Bereich freizuschalten!");
		labelTexts_de.Add("welcome", "Willkommen im\nCrazy Hedgy\nTutorial");
		// [gems] is a placeholder. When this text is assigned to dBoxData.text, a textReplacer
		// entry with that key swaps in the amount.
		labelTexts_de.Add("levelLockedByProgress", "Um diesen Level freizuschalten,\nbeende den Letzten oder\nzahle [gems] Gems");
		labelTexts_de.Add("levelLockedByCoins", "Um die nächste Welt freizuschalten,\nbenötigst du [coins] Münzen!");
		labelTexts_de.Add("unlockLevel", "Diesen Level für\n[gems] Gems freischalten?");
		
		// Hint texts shown when the player first meets an item or object.
		labelTexts_de.Add("firstGemHint", "Sammle Gems um Items zu kaufen, manche sind auch in Kisten versteckt!");
		labelTexts_de.Add("firstAppleHint", "Verspeise Äpfel,\num dich zu regenerieren!");
		labelTexts_de.Add("trampHint", "Rolle ganz einfach\nüber das Trampolin!\nTipp: Drücke nicht die Sprungtaste!");
		labelTexts_de.Add("firstCoinHint", "Sammle Münzen, um\nItems und Levels freizuschalten!");
		labelTexts_de.Add("firstSpankoHint", "Befördere Gegner in Fallen,\num weitere Gems aus ihnen\nheraus zu beuteln!");
		labelTexts_de.Add("crazyPotionHint", "Falls dir viele Feinde gegenüberstehen, drücke den Knopf um eine Crazy Potion zu trinken!");
		labelTexts_de.Add("tntBarrelHint", "Schlage Fässer, um eine gewaltige\nSauerei anzurichten!");
		
		// Texts for tilt control and calibration.
		labelTexts_de.Add("tilt", "Neige das Gerät,\num dich zu bewegen.");
		labelTexts_de.Add("resetTiltTip", "Während der Kalibrierung,\nhalte dein Gerät wie abgebildet!");
		labelTexts_de.Add("wayPoints", "Folge den Wegpunkten!");
		
		labelTexts_de.Add("dummy", "Verhaue beide Spankos!");
		
		labelTexts_de.Add("tutorialFin", "Yeaaah! Like A Boss!\nMal sehen, was du gelernt hast.");
		labelTexts_de.Add("doubleJump", "Drücke 2x die Sprungtaste,\num mit deinem Kaugummi\nweiter zu springen!");
		labelTexts_de.Add("collectGems", "Sammle 10.000 Gems!");
		
		// Each tutorial move has three texts: instruction, retry and success.
		labelTexts_de.Add("grabTutor", "Benutze den 'Grab Attack',\num Spankos, Kisten und\nFässer zu werfen.");
		labelTexts_de.Add("grabTutorTry", "Hmmm... nicht ganz, versuch es erneut!");
		labelTexts_de.Add("grabTutorYeah", "Yeaaah! Du hast es geschafft!\nMal sehen, was du gelernt hast.");
		
		labelTexts_de.Add("slideTutor", "Benutze den 'Power Slide',\num Gegner, Kisten und Fässer\ngezielt zu stoßen!");
		labelTexts_de.Add("slideTutorTry", "Ups! Das kannst du besser,\nversuche es erneut!");
		labelTexts_de.Add("slideTutorYeah", "Yes you can!\nMal sehen, was du gelernt hast.");
		
		labelTexts_de.Add("uppercutTutor", "Benutze den Uppercut,\num Gegner in die Lüfte zu pfeffern!");
		labelTexts_de.Add("uppercutTutorTry", "Ups! Das kannst du besser,\nversuche es erneut!");
		labelTexts_de.Add("uppercutTutorYeah", "Sehr gut! Jetzt werden Spankos sich vor Angst in die Hose machen!");
		
		// [reward] is filled by callers, for example through NotificationManager.textParser.
		labelTexts_de.Add("postDone", "Danke fürs posten!\nDeine Belohnung: [reward] Gems!");
		labelTexts_de.Add("doPost", "Poste oder tweete\nund erhalte [reward] Gems!");
		labelTexts_de.Add("noInt", "Keine Internetverbindung gefunden!");
		labelTexts_de.Add("timedUse", "Versuch es ein paar Minuten später!");
		labelTexts_de.Add("askForUpgrade", "Bist du sicher,\ndass du das Item kaufen möchtest?");
		labelTexts_de.Add("shopGems", "Leider nicht genügend Gems!\nMöchtest du ein paar kaufen?");
		labelTexts_de.Add("shopCoins", "Du benötigst [coins] Münzen\num dieses Item freizuschalten!\nMöchtest du ein paar kaufen?");
		
		labelTexts_de.Add("askForReset", "Bist du sicher, dass du deinen\nkompleten Spielstand zurücksetzen willst?");
		// The countdown keys resetGame3, resetGame2 and resetGame1 are added only to this German
		// table.
		labelTexts_de.Add("resetGame3", "Setze Spielstand zurück in 3...\n\nDrücke um abzubrechen!");
		labelTexts_de.Add("resetGame2", "Setze Spielstand zurück in 2...\n\nDrücke um abzubrechen!");
		labelTexts_de.Add("resetGame1", "Setze Spielstand zurück in 1...\n\nDrücke um abzubrechen!");	
		
		labelTexts_de.Add("calBox", "Kalibrierung!");
		
		//CrazyHedgy
		labelTexts_de.Add("enemyStrong", "Wenn Gegner zu stark sind:\nVerbessere deine Items oder\ntrinke eine Crazy Potion!");
		labelTexts_de.Add("punchLeft", "Drücke die\nlinke Seite des\nBildschirms\num zu\nschlagen!");
		labelTexts_de.Add("jumpRight", "Drücke die\nrechte Seite des\nBildschirms\num zu\nspringen!");
		
		// Reward texts. gemAward and coinAward carry the [reward] placeholder.
		labelTexts_de.Add("gemAward", "Vielen Dank! Deine Belohnung:\n[reward] Gems!");
		labelTexts_de.Add("coinAward", "Vielen Dank!\nDeine Belohnung: [reward] Münzen!");
		labelTexts_de.Add("megaAward", "Vielen Dank!\nDu hast dein Mega Angebot\nerfolgreich erhalten!");
		labelTexts_de.Add("purchaseFailed", "Der Einkauf ist leider fehlgeschlagen.\nBitte versuche es später erneut!");
						
		//Video ads
		labelTexts_de.Add("watchVideoForCoin", "Super Angebot:\nSchau dir jetzt ein Video an\nund erhalte als Belohnung eine Münze!");
		// Texts offering a reward for watching a video.
		labelTexts_de.Add("watchVideoForGems", "Super Angebot:\nSchau dir jetzt ein Video an\nund erhalte [reward] Gems!");
		
		//Mega Offer
		labelTexts_de.Add("buyMegaOffer", "Erhalte 300.000 Gems,\n5 Münzen und 5 Crazy Potions\nfür einen unschlagbaren Preis!");
		labelTexts_de.Add("buyMegaOfferAlt", "Erhalte 1.000.000 Gems,\n10 Münzen und 5 Crazy Potions\nfür einen unschlagbaren Preis!");
		
		// Texts for challenges, achievements and rewards.
		labelTexts_de.Add("challengeHint", "Bitte wähle mindestens einen\nFreund, um eine Herausforderung zu starten!");
		labelTexts_de.Add("challengeIssued", "Die Herausforderung\nwurde erfolgreich abgeschickt!");
		labelTexts_de.Add("challengeCompleted", "Du hast eine Herausforderung gemeistert! Deine Belohnung:\n2500 Gems!");
		labelTexts_de.Add("achievementHint", "Erfolge:\nLöse Aufgaben um den Gem-Multiplikator der Feinde zu erhöhen!");
		
		labelTexts_de.Add("getAwards", "Hol dir jetzt deine Belohnung!");
		labelTexts_de.Add("noAwards", "Leider keine Belohnungen verfügbar!");
		labelTexts_de.Add("noVideos", "Leider keine Videos vorhanden.\nBitte versuche es später erneut!");
		labelTexts_de.Add("recommendText", "Schau dir mal das super iPhone Spiel an!\nCrazy Hedgy: http://itunes.apple.com/app/crazy-hedgy/id480948888?mt=8&ign-mpt=uo%3D4");
		labelTexts_de.Add("oneMoment", "Server: Ein Moment bitte!");
		labelTexts_de.Add("inviteFriends", "Keine Game Center Freunde verfügbar. Bitte lade Freunde mit Hilfe der 'Game Center' App ein!");
		labelTexts_de.Add("thxForUpdate", "Danke fürs Updaten!\nDeine Belohnung: 100.000 Gems!");
		labelTexts_de.Add("thxAch", "Gratulation!\nDu hast alle Aufgaben gelöst!");
		
		//English
		labelTexts_en.Add("rate", "If you like Hedgy, please rate!");
		// The English table uses the same IDs as the German one, apart from the reset countdown
		// keys.
		labelTexts_en.Add("restartArcade", "Are you sure\nyou want to restart this Game?");
		labelTexts_en.Add("buyGrabUpgrade", "Hey, let's get the\nGrab - Upgrade in the shop!");
		labelTexts_en.Add("miniGamesLocked", "Collect 20 coins to unlock\n the Mini Games Area!");
		labelTexts_en.Add("welcome", "Welcome to the\nCrazy Hedgy\nTutorial");
		labelTexts_en.Add("levelLockedByProgress", "To unlock this level,\ncomplete the last one or\npay [gems] gems!");
		labelTexts_en.Add("levelLockedByCoins", "To unlock the next world,\nyou need [coins] coins!");
		labelTexts_en.Add("unlockLevel", "Unlock this level with\n[gems] gems?");
		
		labelTexts_en.Add("firstGemHint", "Collect gems to buy items, some are also hidden in crates!");
		labelTexts_en.Add("firstAppleHint", "Eat apples to\nrecharge your health!");
		labelTexts_en.Add("trampHint", "Simply roll\nover the trampoline!\nTip: Don't touch the jump button!");
		labelTexts_en.Add("firstCoinHint", "Collect coins\nto unlock items and levels!");
		labelTexts_en.Add("firstSpankoHint", "Trap enemies\nto shake more gems out of them!");
		labelTexts_en.Add("crazyPotionHint", "If you're up against too many enemies, press the button to drink a Crazy Potion!");
		labelTexts_en.Add("tntBarrelHint", "Punch barrels\nto make a total mess!");
		
		labelTexts_en.Add("tilt", "Tilt the device to move.");
		labelTexts_en.Add("resetTiltTip", "During calibration,\nhold the device as shown!");
		labelTexts_en.Add("wayPoints", "Follow the waypoints!");
		
		labelTexts_en.Add("dummy", "Thrash both Spankos!");
		
		labelTexts_en.Add("tutorialFin", "Yeaaah! Like A Boss!\nLet's see what you've learned.");
		labelTexts_en.Add("doubleJump", "Press the jump button twice\nto jump further with your\nchewing gum!");
		labelTexts_en.Add("collectGems", "Collect 10.000 gems!");
		
		labelTexts_en.Add("grabTutor", "Use the 'Grab Attack' to throw\nSpankos, crates and barrels.");
		labelTexts_en.Add("grabTutorTry", "Hmmm... not quite, try again!");
		labelTexts_en.Add("grabTutorYeah", "Yeaaah! You've got it!\nLet's see what you've learned.");
		
		labelTexts_en.Add("slideTutor", "Use the Power Slide to push enemies, crates and barrels more precisely!");
		labelTexts_en.Add("slideTutorTry", "Whoops! You can do better,\ntry again!");
		labelTexts_en.Add("slideTutorYeah", "Yes you can!\nShow us what you can do.");
		
		labelTexts_en.Add("uppercutTutor", "Use the Uppercut\nto send your enemies flying!");
		labelTexts_en.Add("uppercutTutorTry", "Whoops! You can do better,\ntry again!");
		labelTexts_en.Add("uppercutTutorYeah", "Very Good! Now Spankos are\ngonna wet their pants!");
		
		// [reward] here works the same way as in the German entry.
		labelTexts_en.Add("postDone", "Thank you for posting!\nYour reward: [reward] gems!");
		labelTexts_en.Add("doPost", "Post or tweet\nand get [reward] gems!");
		labelTexts_en.Add("noInt", "No internet connection found!");
		labelTexts_en.Add("timedUse", "Try again in a few minutes!");
		labelTexts_en.Add("askForUpgrade", "Are you sure\nyou wanna buy this item?");
		labelTexts_en.Add("shopGems", "Sorry, not enough gems!\nWould you like to buy some?");
		labelTexts_en.Add("shopCoins", "You need [coins] coins to\nunlock this item!\nWould you like to buy some?");
		
		labelTexts_en.Add("askForReset", "Are you sure, you want\nto reset the whole game?");
			
		labelTexts_en.Add("calBox", "Calibration!");
		
		//CrazyHedgy
		labelTexts_en.Add("enemyStrong", "If your enemies are too strong:\nUpgrade your items or drink a Crazy Potion in one go!");
		// On-screen control hints for the touch controls.
		labelTexts_en.Add("punchLeft", "Tap the\nleft part of\nthe screen\nto punch!");
		labelTexts_en.Add("jumpRight", "Tap the\nright part of\nthe screen\nto jump!");
		
		labelTexts_en.Add("gemAward", "Thank you! Your reward:\n[reward] gems!");
		labelTexts_en.Add("coinAward", "Thank you!\nYour reward: [reward] coins!");
		labelTexts_en.Add("megaAward", "Thank you!\nYou have successfully\nreceived your Mega Offer!");
		labelTexts_en.Add("purchaseFailed", "Unfortunately your purchase failed. Please try again later!");
						
		//Video ads
		labelTexts_en.Add("watchVideoForCoin", "Unique Offer:\nWatch a video now\nand get one coin as a reward!");
		// Video and offer texts, matching the German entries above.
		labelTexts_en.Add("watchVideoForGems", "Unique Offer:\nWatch a video now\nand get [reward] gems!");
		
		//Mega Offer
		labelTexts_en.Add("buyMegaOffer", "Get 300.000 gems,\n5 coins and 5 Crazy Potions\nfor a supreme price!");
		labelTexts_en.Add("buyMegaOfferAlt", "Get 1.000.000 gems,\n10 coins and 5 Crazy Potions\nfor a supreme price!");
		
		labelTexts_en.Add("challengeHint", "Please select at least\none friend, to issue a challenge!");
		labelTexts_en.Add("challengeIssued", "You have successfully\nissued a challenge!");
		labelTexts_en.Add("challengeCompleted", "You have completed a challenge!\nYour reward: 2500 gems!");
		labelTexts_en.Add("achievementHint", "Achievements:\nSolve tasks to raise your enemy gem multiplier!");
		
		labelTexts_en.Add("getAwards", "Get you reward now!");
		labelTexts_en.Add("noAwards", "Unfortunately no rewards available!");
		labelTexts_en.Add("noVideos", "No videos available.\nPlease try again later!");
		labelTexts_en.Add("recommendText", "Take a look at this awesome iPhone game!\nCrazy Hedgy: http://itunes.apple.com/app/crazy-hedgy/id480948888?mt=8&ign-mpt=uo%3D4");
		labelTexts_en.Add("oneMoment", "Server: One moment please!");
		labelTexts_en.Add("inviteFriends", "No Game Center friends available. Please invite friends via 'Game Center' App!");
		labelTexts_en.Add("thxForUpdate", "Thank you for updating!\nYour reward: 100.000 gems!");
		labelTexts_en.Add("thxAch", "Gratulations!\nYou have solved all tasks!");
		
		// These IDs are the values getText expects from langManager.getLangID.
		labelTexts.Add(0, labelTexts_de);
		labelTexts.Add(1, labelTexts_en);
		
// The table build is bracketed between AwakeBegin and AwakeEnd.
DiagnosticManager.AwakeEnd(this);
		
	}
	
	public static string getText(string id){
		// Throws KeyNotFoundException if the language ID has no table or the ID is missing from
		// it, including when this runs before any Awake has filled the tables.
		return labelTexts[langManager.getLangID()][id];	
	}
}
