/*
 * Builds per-language shop description strings in Awake and copies the chosen language's strings
 * into the shop entries in Start. Awake fills one list of itemTextData per language, with one
 * entry per shop item and one status field per upgrade tier. It then nests the German list at
 * index 0 and the English list at index 1. Start, which Unity runs after Awake, reads the language
 * index and writes each tier's string into the itemInfo array of the matching shopManager entry on
 * the same GameObject. The position of an item in the lists, not its variable name, decides which
 * shop entry receives its texts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/*
Sets the text texts of the items in the shop. 
*/
[Serializable]
public class shop_itemTexts : MonoBehaviour {
	/// <summary>
	/// Index into itemTexts_languages: 0 selects the German list and 1 the English one, following
	/// the Add order at the end of Awake; any other value makes the indexer in Start throw.
	/// </summary>
	private int languageID;

	/// <summary>
	/// Both lists must keep the same length and item order, because Start loops over the English
	/// count and indexes the selected language's list with that same i.
	/// </summary>
	public List<itemTextData> itemInfo_de = new List<itemTextData>();
	public List<itemTextData> itemInfo_en = new List<itemTextData>();

	/// <summary>
	/// Holds the per-language lists in language-ID order and is rebuilt from scratch in every
	/// Awake.
	/// </summary>
	public List<List<itemTextData>> itemTexts_languages = new List<List<itemTextData>> ();

	void Awake () {
		// Clearing first discards any entries serialized from the Inspector; otherwise the
		// hard-coded entries would be appended after them and every item index would shift.
		itemInfo_de.Clear ();
		itemInfo_en.Clear ();

		itemTexts_languages.Clear ();

		//Texts for the German Langauge
		itemTextData data0_de = new itemTextData ();
		// status0 to status3 hold the descriptions for successive upgrade tiers of one item; Start
		// copies statusN into slot N of the shop entry's itemInfo.
		data0_de.status0 = "Schnappe Spankos,\nKisten und Fässer, um sie\nzu werfen!";
		data0_de.status1 = "Prügel deine Gegner in\ndie gewünschte Richtung!\n+50% Schaden!";
		data0_de.status2 = "Rivalen loswerden leichtgemacht!\nVollstrecke einen\nfetten Kinnhaken!\n+100% Schaden!";
		data0_de.status3 = "Oh oh, damit bringst du die Erde zum Beben alle Feinde im Umkreis werden fliegen lernen! 500% Schaden!";

		itemInfo_de.Add (data0_de);

		itemTextData data1_de = new itemTextData ();
		data1_de.status0 = "Es fehlt an der nötigen Schlagkraft? Bitte sehr, hier ist die gesuchte Lösung!\n+50% Schaden!";
		data1_de.status1 = "Verstärkt mit Stahlplatten werden deine Handschuhe für fliegende Zähne sorgen!\n+100% Schaden!";
		data1_de.status2 = "Jetzt wird’s grob! Extra scharfe Dornen erhöhen massiv deinen zugefügten Schaden!\n+250% Schaden!";

		itemInfo_de.Add (data1_de);

		itemTextData data2_de = new itemTextData ();
		data2_de.status0 = "Football Ausrüstung\nfür einen kühlen Kopf.\nHält bis zu drei\nSchlägen stand!";
		data2_de.status1 = "Verbesserter Schutz\nfür vitale Bereiche.\nAußerdem betäubt er deine Angreifer!";
		data2_de.status2 = "Bestmöglicher, zurzeit verfügbarer Schutz!\nAch ja, und schockt deine Feinde mit wohltuenden 10000 Volt!";

		itemInfo_de.Add (data2_de);

		itemTextData data3_de = new itemTextData ();
		data3_de.status0 = "Spucke deinen Gegnern\neine Kaugummi-Blase direkt\nin ihr Gesicht! Du wirst staunen\nwas passiert!";
		data3_de.status1 = "Ein Muss für Kaugummi-Liebhaber! Treffe mehrere Gegner auf einmal!";
		data3_de.status2 = "Die Extra scharfe Sorte! Explodiert beim Aufprall!";

		itemInfo_de.Add (data3_de);

		itemTextData data4_de = new itemTextData ();
		data4_de.status0 = "Dieser fantastische Magnet ermöglicht dir Gems anzuziehen!\n+25% mehr Gems!";
		data4_de.status1 = "Noch nicht genug glitzernden Klunker?\nDann hol dir dieses Teil!\n+50% mehr Gems!";
		data4_de.status2 = "Der beste Freund\njedes Gem-Sammlers!\nKein Magnet ist\nzurzeit stärker!\n+100% mehr Gems!";

		itemInfo_de.Add (data4_de);

		itemTextData data5_de = new itemTextData ();

		data5_de.status0 = "Erweitere deine Lebensleiste mit einem weiteren Herz!";
		data5_de.status1 = "Erweitere deine Lebensleiste mit einem weiteren Herz!";
		data5_de.status2 = "Erweitere deine Lebensleiste mit einem weiteren Herz!";

		itemInfo_de.Add (data5_de);

		itemTextData data6_de = new itemTextData ();
		data6_de.status0 = "Erhöht die Möglichkeit deine Feinde öfters zwischen Fallen pendeln zu lassen.\nFallen-Gem-Kombi von x3 auf max x5";
		data6_de.status1 = "Jetzt Rockt die Bude! Deine Feinde werden bis zu 7 Mal zwischen Fallen hin und her gebeutelt!\nFallen-Gem-Kombi von x5 auf max x7";
		data6_de.status2 = "Bis zu 9 Mal werden die Feinde zwischen Fallen hin und her geschickt.\nFallen-Gem-Kombi von x7 auf max x9";

		itemInfo_de.Add (data6_de);

		// Only two tiers are set here, so if this shop entry's itemInfo has a third slot it
		// receives whatever default itemTextData gives status2.
		itemTextData data7_de = new itemTextData ();
		data7_de.status0 = "Mit diesem Upgrade entwischen dir auch die violetten Spankos nicht!";
		data7_de.status1 = "Egal welcher Spanko vor dir steht, du kannst ihn einfach nehmen und schmeißen wohin du möchtest!";

		itemInfo_de.Add (data7_de);

		// Though named data9, this is the ninth entry added, so it lands at list index 8 and fills
		// shop entry 8; data10 likewise goes to index 9.
		itemTextData data9_de = new itemTextData ();
		data9_de.status0 = "Lass dich nicht aus dem Leben schießen. Mit diesem Gürtel bleibst du fest am Boden!\n+30% mehr Masse";
		data9_de.status1 = "Wenn die Gegner stärker werden, dann bleib fest am Boden!\n+50% Masse";
		data9_de.status2 = "Ein Sumo Ringer ist ein Federgewicht gegen diesen Gürtel. Mit ihm verlierst du nicht den Boden unter den Füßen!\n+100% Masse";

		itemInfo_de.Add (data9_de);

		itemTextData data10_de = new itemTextData ();
		// Only the first tier has a text, so any later slots receive itemTextData's default status
		// values.
		data10_de.status0 = "Gebraut aus streng geheimen Zutaten!\nSetzt für kurze Zeit übernatürliche Kräfte frei!\n+250% Schaden!";

		itemInfo_de.Add (data10_de);

		//do the same for english ;)
		itemTextData data0_en = new itemTextData ();
		data0_en.status0 = "Grab enemies, crates and barrels to throw them at each other!";
		data0_en.status1 = "Beat your enemies in the direction you want!\n+50% damage!";
		data0_en.status2 = "The fastest way to get\nrid of the bad guys.\nA straight uppercut to send them to the moon!\n+100% damage!";
		data0_en.status3 = "Uh-oh, the ultimate ground shaking attack which sends multiple enemies into orbit!\n+500% damage!";

		itemInfo_en.Add (data0_en);

		itemTextData data1_en = new itemTextData ();
		data1_en.status0 = "Not enough power in your punch or getting blocked?\nTry this on for size!\n+50% damage!";
		data1_en.status1 = "Up your damage output\nby adding some extra steel plates to your gloves, teeth turn into Chicklets.\n+100% damage!";
		data1_en.status2 = "Now it’s getting rough! These extra sharp spikes will massively increase your damage output.\n+250% damage!";

		itemInfo_en.Add (data1_en);

		itemTextData data2_en = new itemTextData ();
		data2_en.status0 = "Football gear for your head. Good for up to\nthree hits!";
		data2_en.status1 = "Increased protection for vital parts. Also stuns your attackers!";
		data2_en.status2 = "There is currently no better protection available. Oh well, and it shocks your enemies with grateful 10000 volts!";

		itemInfo_en.Add (data2_en);

		itemTextData data3_en = new itemTextData ();
		data3_en.status0 = "Upgrade your chewing gum to shoot it right in your enemies faces! You‘ll love what happens!";
		data3_en.status1 = "A must have for gum lovers. Hits multiple enemies with a real scatter shot!";
		data3_en.status2 = "Extra spicy flavoured! Explodes on impact!";

		itemInfo_en.Add (data3_en);

		itemTextData data4_en = new itemTextData ();
		data4_en.status0 = "Get this awesome magnet and start attracting gems!\n+25% increased\ngem value!";
		data4_en.status1 = "Still not getting enough\nof the shiny stuff?\nThis magnet will fix that!\n+50% increased\ngem value!";
		data4_en.status2 = "The ultimate gem collectors friend, there\nis no better tool available\nyet! +100% increased\ngem value!";

		itemInfo_en.Add (data4_en);

		itemTextData data5_en = new itemTextData ();

		data5_en.status0 = "It is never a bad idea to go for some extra hearts!";
		data5_en.status1 = "It is never a bad idea to go for some extra hearts!";
		data5_en.status2 = "It is never a bad idea to go for some extra hearts!";

		itemInfo_en.Add (data5_en);

		itemTextData data6_en = new itemTextData ();
		data6_en.status0 = "Your enemies will bounce from trap to trap up to 5 times\nTrap-Gem-Multiplier from x3 to x5";
		data6_en.status1 = "This rocks! Your enemies will bounce up to 7 times from trap to trap!\nTrap-Gem-Multiplier from x5 to x7";
		data6_en.status2 = "Your enemies will be pushed from one trap to another up to 9 times!\nTrap-Gem-Multiplier from x7 to x9";

		itemInfo_en.Add (data6_en);

		itemTextData data7_en = new itemTextData ();
		data7_en.status0 = "With this upgrade, you'll catch even the purple Spankos!";
		data7_en.status1 = "No matter which Spanko is in front of you, you can grab him and toss him wherever you want!";

		itemInfo_en.Add (data7_en);

		itemTextData data9_en = new itemTextData ();
		data9_en.status0 = "Don't get too light-headed. This belt lets you stay on solid ground!";
		data9_en.status1 = "Your enemies get too strong? Make sure you stay on solid ground!";
		data9_en.status2 = "A sumo is nothing in comparison to this belt. You won't lose your footing!";

		itemInfo_en.Add (data9_en);

		itemTextData data10_en = new itemTextData ();
		data10_en.status0 = "Brewed from secret ingredients! Unbelievable increase in strength for\na short time!\n+250% damage!";

		itemInfo_en.Add (data10_en);

		// This Add order fixes the language IDs: German is 0 and English is 1.
		itemTexts_languages.Add (itemInfo_de);
		itemTexts_languages.Add (itemInfo_en);
	}

	void Start () {
		// Reading the ID here relies on Awake having already filled itemTexts_languages.
		languageID = langManager.getLangID ();

		// Iterates over the ten English entries; shopManager.iEntry must have at least that many
		// elements, or the indexer fails.
		for (int i = 0; i < itemInfo_en.Count; i++) {
			// The number of tiers per item comes from the shop entry's itemInfo array, not from
			// the text data, so an entry with three slots receives status0, status1 and status2.
			for (int j = 0; j < GetComponent<shopManager>().iEntry[i].itemInfo.Length; j++) {
				// A slot index above 3 matches no case and keeps this placeholder.
				string status = "error";

				switch (j) {
				case 0:
					status = itemTexts_languages [languageID] [i].status0;
					break;
				case 1:
					status = itemTexts_languages [languageID] [i].status1;
					break;
				case 2:
					status = itemTexts_languages [languageID] [i].status2;
					break;
				case 3:
					status = itemTexts_languages [languageID] [i].status3;
					break;
				}

				// Overwrites the slot in place; GetComponent is looked up again on each pass, so
				// shopManager must sit on the same GameObject.
				GetComponent<shopManager> ().iEntry [i].itemInfo [j] = status;
			}
		}
	}

}
