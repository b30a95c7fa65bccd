/*
 * Fills static lookup tables of achievement titles and descriptions in German and English. Awake
 * empties the three dictionaries and adds one German and one English AchText per achievement key.
 * It then registers the German table under language index 0 and the English one under index 1.
 * Because the tables are static, any code can read them, for example achText[1]["buyItems"].title,
 * but only after an Awake has run. Descriptions keep [endValue] and [levelIndex] as literal
 * tokens; this class performs no substitution.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

public class cAchievementText : MonoBehaviour 
{



		//
		// ACHIEVEMENT TEXTS
		// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		

		public static Dictionary<string, AchText> achText_en = new Dictionary<string, AchText>();
		/// <summary>
		/// Both language tables hold the same keys, because a lookup through achText picks the
		/// table by index and then the entry by key.
		/// </summary>
		public static Dictionary<string, AchText> achText_de = new Dictionary<string, AchText>();
		/// <summary>
		/// Maps a language index to its table: 0 is German, 1 is English, and no other index is
		/// present.
		/// </summary>
		public static Dictionary<int, Dictionary<string, AchText>> achText = new Dictionary<int, Dictionary<string, AchText>>();



		//
		// MONO BEHAVIOUR
		// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

		void Awake()
		{
	DiagnosticManager.AwakeBegin(this);

			// Clearing is required because the static tables outlive this component. Without it, a
			// second Awake would call Dictionary.Add with keys already present and throw an
			// ArgumentException.
			achText_en.Clear();
			achText_de.Clear();
			achText.Clear();




			// Each achievement follows the same pattern: build the German text, build the English
			// text, then add both under one shared key string.
			AchText tmpText_achTrapCollector = new AchText();
			tmpText_achTrapCollector.title = "Fallen-Sammler";
			tmpText_achTrapCollector.description = "Sammle [endValue] Bärenfallen in Level [levelIndex].";

			AchText tmpText_achTrapCollector_en = new AchText();
			tmpText_achTrapCollector_en.title = "Trap Collector";
			tmpText_achTrapCollector_en.description = "Collect [endValue] bear traps in level [levelIndex].";

			// Lookups must match the key string, not the variable name, and keys are
			// case-sensitive.
			achText_de.Add("trapCollector", tmpText_achTrapCollector);
			achText_en.Add("trapCollector", tmpText_achTrapCollector_en);




			// A count-only achievement: both texts use [endValue] and no level token.
			AchText tmpText_achMushroomCollector = new AchText();
			tmpText_achMushroomCollector.title = "Pilz-Sammler";
			tmpText_achMushroomCollector.description = "Sammle [endValue] Pilze.";
			
			AchText tmpText_achMushroomCollector_en = new AchText();
			tmpText_achMushroomCollector_en.title = "Mushroom Collector";
			tmpText_achMushroomCollector_en.description = "Collect [endValue] mushrooms.";
			
			// The key is spelled mushRoomCollector with a capital R, and lookups must use exactly
			// that form.
			achText_de.Add("mushRoomCollector", tmpText_achMushroomCollector);
			achText_en.Add("mushRoomCollector", tmpText_achMushroomCollector_en);
			
			


			// A count-only text, the same in structure in both languages.
			AchText tmpText_achSpankoFight = new AchText();
			tmpText_achSpankoFight.title = "Spanko-Rauferei";
			tmpText_achSpankoFight.description = "Verursache [endValue] Kämpfe zwischen Spankos.";

			AchText tmpText_achSpankoFight_en = new AchText();
			tmpText_achSpankoFight_en.title = "Spanko Fight";
			tmpText_achSpankoFight_en.description = "Cause [endValue] fights between Spankos.";

			achText_de.Add("spankoFight", tmpText_achSpankoFight);
			achText_en.Add("spankoFight", tmpText_achSpankoFight_en);




			// This description carries both tokens. The German text places [levelIndex] before
			// [endValue], so any substitution has to work by token name, not by position.
			AchText tmpText_achSpankoOilTrap = new AchText();
			tmpText_achSpankoOilTrap.title = "Ausgerutscht";
			tmpText_achSpankoOilTrap.description = "Stoße in Level [levelIndex], [endValue] Gegner in Öllacken.";
			
			AchText tmpText_achSpankoOilTrap_en = new AchText();
			tmpText_achSpankoOilTrap_en.title = "Slipped";
			tmpText_achSpankoOilTrap_en.description = "Push [endValue] enemies in oil traps in level [levelIndex].";
			
			achText_de.Add("spankoOilTrap", tmpText_achSpankoOilTrap);
			achText_en.Add("spankoOilTrap", tmpText_achSpankoOilTrap_en);


			
			// Uses only [endValue], so the target applies in any level.
			AchText tmpText_achSpankoTrimmKiller = new AchText();
			tmpText_achSpankoTrimmKiller.title = "Aufgespießt";
			tmpText_achSpankoTrimmKiller.description = "Stoße [endValue] Gegner in Stachelfallen.";
			
			AchText tmpText_achSpankoTrimmKiller_en = new AchText();
			tmpText_achSpankoTrimmKiller_en.title = "Pierced";
			tmpText_achSpankoTrimmKiller_en.description = "Push [endValue] enemies into spike traps";
			
			achText_de.Add("spankoTrimmKiller", tmpText_achSpankoTrimmKiller);
			achText_en.Add("spankoTrimmKiller", tmpText_achSpankoTrimmKiller_en);






			// Neither language uses [endValue]; the target is fixed in the wording, and only the
			// level is substituted.
			AchText tmpText_achCoinCollectorInLevel = new AchText();
			tmpText_achCoinCollectorInLevel.title = "Münzen-Jäger";
			tmpText_achCoinCollectorInLevel.description = "Sammle alle drei Münzen in Level [levelIndex].";
			
			AchText tmpText_achCoinCollectorInLevel_en = new AchText();
			tmpText_achCoinCollectorInLevel_en.title = "Coin Hunter";
			tmpText_achCoinCollectorInLevel_en.description = "Collect all coins in level [levelIndex].";
			
			achText_de.Add("coinCollectorInLevel", tmpText_achCoinCollectorInLevel);
			achText_en.Add("coinCollectorInLevel", tmpText_achCoinCollectorInLevel_en);




			// Counts crates only; with no level token, the text reads the same for every level.
			AchText tmpText_achCrateDestroyer = new AchText();
			tmpText_achCrateDestroyer.title = "Kisten-Vernichter";
			tmpText_achCrateDestroyer.description = "Zerstöre [endValue] Kisten mit deinen Fäusten.";

			AchText tmpText_achCrateDestroyer_en = new AchText();
			tmpText_achCrateDestroyer_en.title = "Crate Destroyer";
			tmpText_achCrateDestroyer_en.description = "Destroy [endValue] crates with your fists";

			achText_de.Add("crateDestroyer", tmpText_achCrateDestroyer);
			achText_en.Add("crateDestroyer", tmpText_achCrateDestroyer_en);




			// A level-only condition with [levelIndex] and no count.
			AchText tmpText_achGemCollectorAll = new AchText();
			tmpText_achGemCollectorAll.title = "Gem-Abräumer";
			tmpText_achGemCollectorAll.description = "Sammle alle Gems in Level [levelIndex]";
			
			AchText tmpText_achGemCollectorAll_en = new AchText();
			tmpText_achGemCollectorAll_en.title = "Gem Hero";
			tmpText_achGemCollectorAll_en.description = "Collect all gems in level [levelIndex]";
			
			achText_de.Add("gemCollectorAll", tmpText_achGemCollectorAll);
			achText_en.Add("gemCollectorAll", tmpText_achGemCollectorAll_en);




			// dontHurtEnemy, and the later dontHurtYourself, enemyDestroyer and avoidSavePoint,
			// are level-only conditions that use just [levelIndex].
			AchText tmpText_achDontHurtEnemy = new AchText();
			tmpText_achDontHurtEnemy.title = "Gnade";
			tmpText_achDontHurtEnemy.description = "Beende Level [levelIndex] ohne einen Feind zu verletzen.";

			AchText tmpText_achDontHurtEnemy_en = new AchText();
			tmpText_achDontHurtEnemy_en.title = "Mercy";
			tmpText_achDontHurtEnemy_en.description = "Complete level [levelIndex] without hurting an enemy.";

			achText_de.Add("dontHurtEnemy", tmpText_achDontHurtEnemy);
			achText_en.Add("dontHurtEnemy", tmpText_achDontHurtEnemy_en);




			// Neither text has tokens; this achievement points the player to the shop.
			AchText tmpText_achLikeOrPost = new AchText();
			tmpText_achLikeOrPost.title = "Schleichwerbung";
			tmpText_achLikeOrPost.description = "Gehe zum Shop und hol dir ein paar 'Free Gems'!";
			
			AchText tmpText_achLikeOrPost_en = new AchText();
			tmpText_achLikeOrPost_en.title = "Covered Advertising";
			tmpText_achLikeOrPost_en.description = "Visit the shop and get some 'free gems'!";
			
			achText_de.Add("likeOrPost", tmpText_achLikeOrPost);
			achText_en.Add("likeOrPost", tmpText_achLikeOrPost_en);




			// The key hedgyTouch is shorter than the variable name, and lookups use the key.
			// Neither text has tokens.
			AchText tmpText_achHodeduHedgyTouch = new AchText();
			tmpText_achHodeduHedgyTouch.title = "Kuscheltiger";
			tmpText_achHodeduHedgyTouch.description = "Streichle Hedgys Bäuchlein.";

			AchText tmpText_achHodeduHedgyTouch_en = new AchText();
			tmpText_achHodeduHedgyTouch_en.title = "Cuddly Toy";
			tmpText_achHodeduHedgyTouch_en.description = "Stroke Hedgys tummy.";

			achText_de.Add("hedgyTouch", tmpText_achHodeduHedgyTouch);
			achText_en.Add("hedgyTouch", tmpText_achHodeduHedgyTouch_en);





			// Uses both tokens, in the same order in each language.
			AchText tmpText_achFlowerCollector = new AchText();
			tmpText_achFlowerCollector.title = "Blumen-Sammler";
			tmpText_achFlowerCollector.description = "Sammle [endValue] blaue Blumen in Level [levelIndex].";

			AchText tmpText_achFlowerCollector_en = new AchText();
			tmpText_achFlowerCollector_en.title = "Flower Collector";
			tmpText_achFlowerCollector_en.description = "Collect [endValue] blue flowers in level [levelIndex].";

			achText_de.Add("flowerCollector", tmpText_achFlowerCollector);
			achText_en.Add("flowerCollector", tmpText_achFlowerCollector_en);





			AchText tmpText_achDontHurtYourself = new AchText();
			tmpText_achDontHurtYourself.title = "Perfekt!";
			tmpText_achDontHurtYourself.description = "Beende Level [levelIndex] ohne verletzt zu werden.";
			
			AchText tmpText_achDontHurtYourself_en = new AchText();
			tmpText_achDontHurtYourself_en.title = "Perfect!";
			tmpText_achDontHurtYourself_en.description = "Complete level [levelIndex] without hurting yourself";
			
			achText_de.Add("dontHurtYourself", tmpText_achDontHurtYourself);
			achText_en.Add("dontHurtYourself", tmpText_achDontHurtYourself_en);




			// Stored under enemyDestroyer; only the level token appears.
			AchText tmpText_achEnemyDestroyer = new AchText();
			tmpText_achEnemyDestroyer.title = "Keine Gnade!";
			tmpText_achEnemyDestroyer.description = "Vernichte alle Gegner in Level [levelIndex].";

			AchText tmpText_achEnemyDestroyer_en = new AchText();
			tmpText_achEnemyDestroyer_en.title = "No Mercy!";
			tmpText_achEnemyDestroyer_en.description = "Defeat all enemies in level [levelIndex].";

			achText_de.Add("enemyDestroyer", tmpText_achEnemyDestroyer);
			achText_en.Add("enemyDestroyer", tmpText_achEnemyDestroyer_en);




			// The German title differs in wording from its English counterpart, but both map to
			// the key avoidSavePoint.
			AchText tmpText_achAvoidSavePoint = new AchText();
			tmpText_achAvoidSavePoint.title = "Savepoints sind böse!";
			tmpText_achAvoidSavePoint.description = "Beende Level [levelIndex] ohne die Mithilfe eines Savepoints.";

			AchText tmpText_achAvoidSavePoint_en = new AchText();
			tmpText_achAvoidSavePoint_en.title = "Savepoints are evil!";
			tmpText_achAvoidSavePoint_en.description = "Complete level [levelIndex] without using a save point.";

			achText_de.Add("avoidSavePoint", tmpText_achAvoidSavePoint);
			achText_en.Add("avoidSavePoint", tmpText_achAvoidSavePoint_en);




			// The three coin-count achievements share identical titles and descriptions and differ
			// only by key. The number shown comes from whatever replaces [endValue].
			AchText tmpText_achCollectTwentyFiveCoins = new AchText();
			tmpText_achCollectTwentyFiveCoins.title = "Münzensüchtig";
			tmpText_achCollectTwentyFiveCoins.description = "Sammle [endValue] Münzen!";

			AchText tmpText_achCollectTwentyFiveCoins_en = new AchText();
			tmpText_achCollectTwentyFiveCoins_en.title = "Coin Junky";
			tmpText_achCollectTwentyFiveCoins_en.description = "Collect [endValue] coins!";

			achText_de.Add("collectTwentyFiveCoins", tmpText_achCollectTwentyFiveCoins);
			achText_en.Add("collectTwentyFiveCoins", tmpText_achCollectTwentyFiveCoins_en);




			// Key collectFiftyCoins; its text is identical to the previous entry.
			AchText tmpText_achCollectFiftyCoins = new AchText();
			tmpText_achCollectFiftyCoins.title = "Münzensüchtig";
			tmpText_achCollectFiftyCoins.description = "Sammle [endValue] Münzen!";

			AchText tmpText_achCollectFiftyCoins_en = new AchText();
			tmpText_achCollectFiftyCoins_en.title = "Coin Junky";
			tmpText_achCollectFiftyCoins_en.description = "Collect [endValue] coins!";

			achText_de.Add("collectFiftyCoins", tmpText_achCollectFiftyCoins);
			achText_en.Add("collectFiftyCoins", tmpText_achCollectFiftyCoins_en);




			// Third in the coin series. A repeated key here would make Add throw, so each entry
			// needs a distinct key.
			AchText tmpText_achCollectHundredCoins = new AchText();
			tmpText_achCollectHundredCoins.title = "Münzensüchtig";
			tmpText_achCollectHundredCoins.description = "Sammle [endValue] Münzen!";
			
			AchText tmpText_achCollectHundredCoins_en = new AchText();
			tmpText_achCollectHundredCoins_en.title = "Coin Junky";
			tmpText_achCollectHundredCoins_en.description = "Collect [endValue] coins!";

			achText_de.Add("collectHundredCoins", tmpText_achCollectHundredCoins);
			achText_en.Add("collectHundredCoins", tmpText_achCollectHundredCoins_en);




			// A count-only text using [endValue].
			AchText tmpText_achCrateAgainstEnemy = new AchText();
			tmpText_achCrateAgainstEnemy.title = "Kiste ins Gesicht!";
			tmpText_achCrateAgainstEnemy.description = "Wirf [endValue] Gegnern eine Kiste mitten ins Gesicht.";

			AchText tmpText_achCrateAgainstEnemy_en = new AchText();
			tmpText_achCrateAgainstEnemy_en.title = "Crate into face!";
			tmpText_achCrateAgainstEnemy_en.description = "Throw [endValue] crates into enemies' faces.";

			achText_de.Add("crateAgainstEnemy", tmpText_achCrateAgainstEnemy);
			achText_en.Add("crateAgainstEnemy", tmpText_achCrateAgainstEnemy_en);




			// The title is the same word in both languages.
			AchText tmpTextAchBuyItems = new AchText();
			tmpTextAchBuyItems.title = "Shopaholic";
			tmpTextAchBuyItems.description = "Kaufe [endValue] Items im Shop.";
			
			AchText tmpTextAchBuyItems_en = new AchText();
			tmpTextAchBuyItems_en.title = "Shopaholic";
			tmpTextAchBuyItems_en.description = "Buy [endValue] items in the shop.";
			
			achText_de.Add("buyItems", tmpTextAchBuyItems);
			achText_en.Add("buyItems", tmpTextAchBuyItems_en);




			// Uses both tokens, with the level last in each language.
			AchText tmpTextAchWoodDestroyer = new AchText();
			tmpTextAchWoodDestroyer.title = "Baumstamm-Zerstörer";
			tmpTextAchWoodDestroyer.description = "Zerstöre [endValue] kleine Baumstämme in Level [levelIndex].";
			
			AchText tmpTextAchWoodDestroyer_en = new AchText();
			tmpTextAchWoodDestroyer_en.title = "Trunk Destroyer";
			tmpTextAchWoodDestroyer_en.description = "Destroy [endValue] small trunks in level [levelIndex].";
			
			achText_de.Add("woodDestroyer", tmpTextAchWoodDestroyer);
			achText_en.Add("woodDestroyer", tmpTextAchWoodDestroyer_en);




			// The German text puts [levelIndex] before [endValue], while the English reverses
			// them.
			AchText tmpTextAchGoSwimming = new AchText();
			tmpTextAchGoSwimming.title = "Baden macht Spaß!";
			tmpTextAchGoSwimming.description = "Gehe in Level [levelIndex] [endValue] Mal baden.";
			
			AchText tmpTextAchGoSwimming_en = new AchText();
			tmpTextAchGoSwimming_en.title = "Bathing is fun!";
			tmpTextAchGoSwimming_en.description = "Go bathing [endValue] times in level [levelIndex].";

			achText_de.Add("goSwimming", tmpTextAchGoSwimming);
			achText_en.Add("goSwimming", tmpTextAchGoSwimming_en);




			// Stored under spankoTrampolinJump, which differs from the variable name.
			AchText tmpTextAchBoncerTrampolin = new AchText();
			tmpTextAchBoncerTrampolin.title = "Trampolin-Abenteuer";
			tmpTextAchBoncerTrampolin.description = "Stoße [endValue] Gegner auf ein Trampolin.";
			
			AchText tmpTextAchBoncerTrampolin_en = new AchText();
			tmpTextAchBoncerTrampolin_en.title = "Trampoline Adventure";
			tmpTextAchBoncerTrampolin_en.description = "Push [endValue] enemies on a trampoline.";

			achText_de.Add("spankoTrampolinJump", tmpTextAchBoncerTrampolin);
			achText_en.Add("spankoTrampolinJump", tmpTextAchBoncerTrampolin_en);




			// A count-only text, with [endValue].
			AchText tmpText_achDoUppercuts = new AchText();
			tmpText_achDoUppercuts.title = "Kienhacken";
			tmpText_achDoUppercuts.description = "Verpasse [endValue] Gegnern einen Kienhacken.";
			
			AchText tmpText_achDoUppercuts_en = new AchText();
			tmpText_achDoUppercuts_en.title = "Uppercuts";
			tmpText_achDoUppercuts_en.description = "Hit [endValue] enemies with an uppercut.";

			achText_de.Add("doUppercuts", tmpText_achDoUppercuts);
			achText_en.Add("doUppercuts", tmpText_achDoUppercuts_en);




			// The level total of 35 is written into both texts rather than passed as a token, so
			// changing the number of levels means editing these strings.
			AchText tmpText_achFinAllLevels = new AchText();
			tmpText_achFinAllLevels.title = "Crazy Hedgy-Süchtler";
			tmpText_achFinAllLevels.description = "Beende alle 35 Levels!";
			
			AchText tmpText_achFinAllLevels_en = new AchText();
			tmpText_achFinAllLevels_en.title = "Crazy Hedgy Junky";
			tmpText_achFinAllLevels_en.description = "Complete all 35 levels!";

			achText_de.Add("finAllLevels", tmpText_achFinAllLevels);
			achText_en.Add("finAllLevels", tmpText_achFinAllLevels_en);



			// The language tables are added by reference. Entries reached through achText
			// therefore reflect later changes to achText_de and achText_en, and the next Clear
			// empties them in place.
			achText.Add(0, achText_de);
			achText.Add(1, achText_en);




	DiagnosticManager.AwakeEnd(this);
		}


/// <summary>
/// Plain holder for one achievement's display strings. As a nested type, code outside this class
/// refers to it as cAchievementText.AchText.
/// </summary>
public class AchText
{
	public string title;
	public string description;
}


}
