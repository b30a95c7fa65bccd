/*
 * Fills static tables of tip texts, one table per language keyed by tip name; labelTexts maps a
 * language id to its table, 0 for German and 1 for English.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

public class tippText : MonoBehaviour
{
	/// <summary>
	/// These are static, so every instance and every scene share the same tables.
	/// </summary>
	public static Dictionary<string , string > labelTexts_en = new Dictionary<string , string >() ;
	public static Dictionary<string , string > labelTexts_de = new Dictionary<string , string >() ;
	/// <summary>
	/// Holds the two tables themselves, so clearing one also empties what labelTexts returns for
	/// its id.
	/// </summary>
	public static Dictionary< int , Dictionary<string , string >> labelTexts = new Dictionary< int , Dictionary<string , string >>() ;
	
	/// <summary>
	/// Runs on each instance's Awake and rebuilds all three tables from scratch.
	/// </summary>
	private void Awake()
	{
		// Clearing first lets Awake run again, in a new scene or on a second instance, without
		// Dictionary.Add throwing on a key that is already present.
		labelTexts_de.Clear() ;
		labelTexts_en.Clear() ;
		// Must be cleared as well, since ids 0 and 1 are added again below.
		labelTexts.Clear() ;
		
		// DE Texte
		labelTexts_de.Add( "AngrySpankos" 	, "Haust du Spankos gegeneinander\nkann es passieren, dass sie aufeinander\nsauer werden!" ) ;
		// Each text carries its own line breaks for the label layout.
		labelTexts_de.Add( "EnemyBlock" 	, "Wenn deine Schläge zu oft geblockt werden,\nist es Zeit für bessere Boxhandschuhe!" ) ;
		labelTexts_de.Add( "EnemyJump" 		, "Müde deine Gegner immer nur zu boxen?\nProbier’ doch einmal auf ihre Köpfe zu springen!" ) ;
		labelTexts_de.Add( "GemMagnet" 		, "Um an mehr Gems und Punkte zu kommen,\nist es eine gute Idee deinen Magneten\nso früh wie möglich zu verbessern!" ) ;
		labelTexts_de.Add( "GrabAttack" 	, "Nachdem du das 'Grab Attack' Upgrade\ngekauft hast, kannst du Kisten,\nTNT Fässer und sogar Spankos werfen!" ) ;
		labelTexts_de.Add( "Gum" 			, "Kaufe dir das Kaugummi Upgrade, um deine Gegner\naus der Entfernung außer Gefecht zu setzen.\nDu wirst staunen, was passiert!" ) ;
		labelTexts_de.Add( "Heart" 			, "Sollte sich ein Level als zu schwierig erweisen,\nversuche es mit ein paar extra Herzen aus dem Shop!" ) ;
		labelTexts_de.Add( "Helmet" 		, "Stärkere Helme sehen nicht nur geiler aus,\nsie können deinen Gegnern auch\neine scheuern oder sie betäuben!" ) ;
		labelTexts_de.Add( "PowerPotion" 	, "Sollte ein Gegner zu stark sein und dich\nvermöbeln, trinke eine 'Crazy Potion' und\n„spreche“ noch einmal mit ihm!" ) ;
		labelTexts_de.Add( "PowerSlam" 		, "Das 'Power Slam' Upgrade ist der beste\nAngriff, um mehrere Gegner gleichzeitig\nin die Lüfte zu befördern!" ) ;
		labelTexts_de.Add( "SlideAttack" 	, "Es ist viel einfacher, Gegner in Fallen zu stoßen,\nwenn du das 'Slide Attack' Upgrade besitzt!" ) ;
		labelTexts_de.Add( "GameMap" 		, "Falls dir ein Level zu schwierig erscheint,\ndrücke auf der Karte das Schloss, um den\nnächsten Level freizuschalten!" ) ;
		labelTexts_de.Add( "HoldAttack" 	, "Halte den Schlag-Button gedrückt um automatisch zu boxen!" ) ;
		
		// EN Texte
		labelTexts_en.Add( "AngrySpankos" 	, "Setting enemies against each other\nmay result in a fight between them!" ) ;
		// Uses the same thirteen keys as the German table, so a name found in one table is found
		// in the other.
		labelTexts_en.Add( "EnemyBlock" 	, "If your enemies keep blocking\nall of your attacks, upgrade your gloves!" ) ;
		labelTexts_en.Add( "EnemyJump" 		, "Tired of just punching your enemies?\nTry jumping on their heads for a change,\nwho knows what might happen?" ) ;
		labelTexts_en.Add( "GemMagnet" 		, "It is a good idea to upgrade your magnet\nas soon as possible to get more\ngems and a higher score!" ) ;
		labelTexts_en.Add( "GrabAttack" 	, "After purchasing the 'Grab Attack' Upgrade\nyou can throw crates, TNT barrels and\neven Spankos!" ) ;
		labelTexts_en.Add( "Gum" 			, "Purchase the 'Gum Upgrade' and you can disarm\nyour enemies from a distance. You’ll be amazed!" ) ;
		labelTexts_en.Add( "Heart" 			, "If a level gets too hard,\ntry buying some extra hearts!" ) ;
		labelTexts_en.Add( "Helmet" 		, "Different helmets not only look cooler,\nsome of them are even secret weapons!" ) ;
		labelTexts_en.Add( "PowerPotion" 	, "If an opponent is just too tough for you, remember,\nyou can down a 'Crazy Potion' to even the odds!" ) ;
		labelTexts_en.Add( "PowerSlam" 		, "The 'Power Slam' Upgrade is your best move\nto send multiple enemies flying!" ) ;
		labelTexts_en.Add( "SlideAttack" 	, "It is easier to trap enemies\nwhen you have the 'Slide Upgrade'." ) ;
		labelTexts_en.Add( "GameMap" 		, "If a level seems too hard for you,\ntouch the lock to unlock the next one!." ) ;
		labelTexts_en.Add( "HoldAttack" 	, "As long as you hold down the punch area\nyour fists will auto fire!" ) ;
		
		// Any other id has no entry, and the indexer throws KeyNotFoundException for it.
		labelTexts.Add( 0 , labelTexts_de ) ;
		labelTexts.Add( 1 , labelTexts_en ) ;
	}
}
