/*
 * Builds an in-memory table of interface strings indexed first by a text key and then by
 * SystemLanguage, and answers lookups against it. The constructor fills the list of supported
 * languages and then the table, so a new instance is ready to use at once. Both GetText overloads
 * walk the same two levels of the table: one takes the language as an argument, the other reads it
 * from the player data on ControlGame.Instance. A missing key or language gives an empty string
 * instead of an exception.
 */
using UnityEngine;
using System.Collections.Generic;

//language text
public class LanguageText
{
	//////////////////////////////////////////////////////////////////////////////////////////////////
	//	                                    Public                                                  //
	//////////////////////////////////////////////////////////////////////////////////////////////////

	public Dictionary<string, Dictionary<SystemLanguage, string>> langStrings;

	/// <summary>
	/// Ordered list of the languages the table provides. The capacity of 7 only sets the initial
	/// allocation; SetSupportLanguages puts five entries in it. Every key added in SetText has a
	/// non-empty translation for each of these five, so GetText with a language from this list and
	/// a key from SetText always returns text.
	/// </summary>
	public List<SystemLanguage> listLanguages = new List<SystemLanguage>(7);

	//////////////////////////////////////////////////////////////////////////////////////////////////
	//	                                      Methods                                               //
	//////////////////////////////////////////////////////////////////////////////////////////////////
	public LanguageText()
	{
		// SetSupportLanguages adds without checking, so calling it again on the same instance
		// would put each of the five languages into listLanguages a second time.
		SetSupportLanguages();
		// SetText assigns a new outer dictionary before adding, so the table can be rebuilt by
		// calling it again without duplicate-key errors.
		SetText();
	}

	//установка работающих языков
	public void SetSupportLanguages()
	{
		// The languages sit in listLanguages in the order they are added here, with English at
		// index 0, and any loop over the list sees them in that order.
		listLanguages.Add(SystemLanguage.English);
		listLanguages.Add(SystemLanguage.German);
		listLanguages.Add(SystemLanguage.French);
		listLanguages.Add(SystemLanguage.Spanish);
		listLanguages.Add(SystemLanguage.Russian);
	}

	//установка языковых файлов
	public void SetText()
	{
		// Starting from a new dictionary is what lets SetText run more than once. Adding the keys
		// below to the old table would throw ArgumentException on every key already present.
		langStrings = new Dictionary<string, Dictionary<SystemLanguage, string>>();

		//ПРОДОЛЖИТЬ
		string strKey = string.Empty;
		// Each block below follows the same pattern: set the key, create a new per-language
		// dictionary, add five translations, then register it under the key. Key strings are
		// compared case-sensitively by the default comparer, so callers must pass them to GetText
		// exactly as written here. Every new block needs a key not used earlier, or the final Add
		// throws.
		strKey = "continue";
		Dictionary<SystemLanguage, string> dictTranslate = new Dictionary<SystemLanguage, string>();
		// The order in which languages are added inside a block doesn't matter, because lookups go
		// through the SystemLanguage key and not through position.
		dictTranslate.Add(SystemLanguage.Russian, "ПРОДОЛЖИТЬ");
		dictTranslate.Add(SystemLanguage.English, "CONTINUE");
		dictTranslate.Add(SystemLanguage.German, "WEITER");
		dictTranslate.Add(SystemLanguage.Spanish, "CONTINUAR");
		dictTranslate.Add(SystemLanguage.French, "CONTINUER");
		// langStrings keeps a reference to this dictionary and does not copy its contents, which
		// is why each later block creates its own instance instead of reusing this one.
		langStrings.Add(strKey, dictTranslate);

		//ПЕРЕИГРАТЬ
		strKey = "replay";
		// A new instance is needed here because langStrings["continue"] still refers to the
		// previous one. Adding to that instance again would throw on the repeated language keys,
		// and clearing it would erase translations already registered.
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "ПЕРЕИГРАТЬ");
		dictTranslate.Add(SystemLanguage.English, "REPLAY");
		dictTranslate.Add(SystemLanguage.German, "NEU STARTEN");
		dictTranslate.Add(SystemLanguage.Spanish, "VOLVER A JUGAR");
		dictTranslate.Add(SystemLanguage.French, "REPLAY");
		langStrings.Add(strKey, dictTranslate);

		//КАРТА
		strKey = "map";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "КАРТА");
		dictTranslate.Add(SystemLanguage.English, "MAP");
		dictTranslate.Add(SystemLanguage.German, "KARTE");
		dictTranslate.Add(SystemLanguage.Spanish, "MAPA");
		dictTranslate.Add(SystemLanguage.French, "CARTE");
		langStrings.Add(strKey, dictTranslate);

		//КУПИТЬ
		strKey = "buy";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "КУПИТЬ");
		dictTranslate.Add(SystemLanguage.English, "BUY");
		dictTranslate.Add(SystemLanguage.German, "KAUFEN");
		dictTranslate.Add(SystemLanguage.Spanish, "COMPRAR");
		dictTranslate.Add(SystemLanguage.French, "ACHETER");
		langStrings.Add(strKey, dictTranslate);

		//ЗАРЯДИТЬ ИНСТРУМЕНТ
		strKey = "chargetool";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "ЗАРЯДИТЬ ИНСТРУМЕНТ");
		dictTranslate.Add(SystemLanguage.English, "CHARGE TOOL");
		dictTranslate.Add(SystemLanguage.German, "LADEWERKZEUG");
		dictTranslate.Add(SystemLanguage.Spanish, "HERRAMIENTA DE COBRAR");
		dictTranslate.Add(SystemLanguage.French, "CHARGE OUTIL");
		langStrings.Add(strKey, dictTranslate);

		//Не достаточно звёзд
		strKey = "notstars";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Не достаточно звёзд");
		dictTranslate.Add(SystemLanguage.English, "Not enough stars");
		dictTranslate.Add(SystemLanguage.German, "Nicht genug Sterne");
		dictTranslate.Add(SystemLanguage.Spanish, "No hay suficientes estrellas");
		dictTranslate.Add(SystemLanguage.French, "Pas assez d'étoiles");
		langStrings.Add(strKey, dictTranslate);

		//КУПИТЬ ЗВЁЗДЫ
		strKey = "buy_stars";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "КУПИТЬ ЗВЁЗДЫ");
		dictTranslate.Add(SystemLanguage.English, "BUY THE STARS");
		dictTranslate.Add(SystemLanguage.German, "KAUFEN STERNE");
		dictTranslate.Add(SystemLanguage.Spanish, "COMPRAR LAS ESTRELLAS");
		dictTranslate.Add(SystemLanguage.French, "ACHETER LES ÉTOILES");
		langStrings.Add(strKey, dictTranslate);

		//Соберите 3 камня в ряд
		strKey = "try_match3";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Соберите 3 камня в ряд");
		dictTranslate.Add(SystemLanguage.English, "Collect 3 stones in a one line");
		dictTranslate.Add(SystemLanguage.German, "Sammeln Sie 3 Steine in einer Linie");
		dictTranslate.Add(SystemLanguage.Spanish, "Recoge 3 piedras en una sola línea");
		dictTranslate.Add(SystemLanguage.French, "Recueillir trois pierres dans une seule ligne");
		langStrings.Add(strKey, dictTranslate);

		//Наберите 170 очков опыта
		strKey = "collect_points";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		// The figure 170 is written into each translation. It is not filled in at runtime, so
		// changing it means editing all five strings.
		dictTranslate.Add(SystemLanguage.Russian, "Наберите 170 очков опыта");
		dictTranslate.Add(SystemLanguage.English, "Gain 170 points of experience");
		dictTranslate.Add(SystemLanguage.German, "Gewinnen Sie 170 Erfahrungspunkt");
		dictTranslate.Add(SystemLanguage.Spanish, "Gane 170 puntos de experiencia");
		dictTranslate.Add(SystemLanguage.French, "Gagner 170 points d'expérience");
		langStrings.Add(strKey, dictTranslate);

		//Нажмите, чтобы продолжить.
		strKey = "click_to_continue";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Нажмите, чтобы продолжить.");
		dictTranslate.Add(SystemLanguage.English, "Click to continue.");
		dictTranslate.Add(SystemLanguage.German, "Klicken Sie, um fortzufahren.");
		dictTranslate.Add(SystemLanguage.Spanish, "Haga clic para continuar");
		dictTranslate.Add(SystemLanguage.French, "Cliquez sur pour continuer.");
		langStrings.Add(strKey, dictTranslate);

		//Разбейте синий квадрат.
		strKey = "try_block";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Разбейте синий квадрат.");
		dictTranslate.Add(SystemLanguage.English, "Destroy the blue square.");
		dictTranslate.Add(SystemLanguage.German, "Zerstören Sie das blaue Quadrat.");
		dictTranslate.Add(SystemLanguage.Spanish, "Destruye el cuadrado azul.");
		dictTranslate.Add(SystemLanguage.French, "Détruisez le carré bleu.");
		langStrings.Add(strKey, dictTranslate);

		//Разбейте светлый квадрат.
		strKey = "try_block_lite";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Разбейте светлый квадрат.");
		dictTranslate.Add(SystemLanguage.English, "Destroy the white square.");
		dictTranslate.Add(SystemLanguage.German, "Zerstören Sie das weiße Quadrat.");
		dictTranslate.Add(SystemLanguage.Spanish, "Destruye el cuadrado blanco.");
		dictTranslate.Add(SystemLanguage.French, "Détruisez le carré blanc.");
		langStrings.Add(strKey, dictTranslate);

		//Соберите 4 или 5 камней в ряд, чтобы создать бомбу.
		strKey = "try_block_bomb";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		// As with the experience text, the counts 4 and 5 are literal parts of each sentence and
		// must be kept the same across all five languages by hand.
		dictTranslate.Add(SystemLanguage.Russian, "Соберите 4 или 5 камней в ряд, чтобы создать бомбу.");
		dictTranslate.Add(SystemLanguage.English, "Collect 4 or 5 stones in a one line to create a bomb.");
		dictTranslate.Add(SystemLanguage.German, "Sammeln Sie 4 oder 5 Steine in einem eine Zeile, um eine Bombe zu schaffen.");
		dictTranslate.Add(SystemLanguage.Spanish, "Recoger 4 o 5 piedras en una sola línea para crear una bomba.");
		dictTranslate.Add(SystemLanguage.French, "Recueillir 4 ou 5 pierres dans une ligne un pour créer une bombe.");
		langStrings.Add(strKey, dictTranslate);

		//Взорвать бомбу можно два раза кликнув по ней или передвинув её.
		strKey = "try_explode_bomb";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Взорвать бомбу можно два раза кликнув по ней или передвинув её.");
		dictTranslate.Add(SystemLanguage.English, "The bomb exploding if moved or double clicked.");
		dictTranslate.Add(SystemLanguage.German, "Die Bombe explodieren, wenn verschoben oder doppelt geklickt.");
		dictTranslate.Add(SystemLanguage.Spanish, "La bomba explote si se movió o doble clic en él.");
		dictTranslate.Add(SystemLanguage.French, "La bombe peut exploser si déplacé ou double cliqué.");
		langStrings.Add(strKey, dictTranslate);

		//Игра ограничена ходами или временем.
		strKey = "info_move";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Игра ограничена ходами или временем.");
		dictTranslate.Add(SystemLanguage.English, "The game limited of moves or times");
		dictTranslate.Add(SystemLanguage.German, "Das Spiel von Bewegungen oder Zeiten beschränkt");
		dictTranslate.Add(SystemLanguage.Spanish, "El juego limitado de movimientos o tiempos");
		dictTranslate.Add(SystemLanguage.French, "Le jeu limité de mouvements ou les temps");
		langStrings.Add(strKey, dictTranslate);

		//Инструмент заряжается, когда уничтожаются камни. Активный инструмент может быть использован для подрыва камней и препятствий.
		strKey = "info_tool";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		// Long multi-sentence entries are stored as single strings. Any line wrapping depends on
		// the UI element that shows them, not on this table.
		dictTranslate.Add(SystemLanguage.Russian, "Инструмент заряжается, когда уничтожаются камни. Активный инструмент может быть использован для подрыва камней и препятствий.");
		dictTranslate.Add(SystemLanguage.English, "The tool is being charged when stones destruction. The active tool can be used for destruct stones and obstacles.");
		dictTranslate.Add(SystemLanguage.German, "Das Werkzeug wird dann geladen, wenn Steine Zerstörung. Das aktive Werkzeug kann für Zerstörungs Steinen und Hindernissen eingesetzt werden.");
		dictTranslate.Add(SystemLanguage.Spanish, "La herramienta se carga cuando la destrucción piedras. La herramienta activa se puede utilizar para piedras de destrucción y obstáculos.");
		dictTranslate.Add(SystemLanguage.French, "L'outil est en charge lorsque des pierres destruction. L'outil actif peut être utilisé pour des calculs autodestruction et les obstacles.");
		langStrings.Add(strKey, dictTranslate);

		//Инструмент можно зарядить за золотые.
		strKey = "info_tool_plus";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "Инструмент можно зарядить за золотые.");
		dictTranslate.Add(SystemLanguage.English, "The tool may be activated for gold.");
		dictTranslate.Add(SystemLanguage.German, "Das Werkzeug kann für Gold aktiviert werden.");
		dictTranslate.Add(SystemLanguage.Spanish, "La herramienta puede ser activado por el oro.");
		dictTranslate.Add(SystemLanguage.French, "L'outil peut être activé pour l'or.");
		langStrings.Add(strKey, dictTranslate);

		//ОТЛИЧНО
		strKey = "good";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "ОТЛИЧНО");
		dictTranslate.Add(SystemLanguage.English, "GOOD");
		dictTranslate.Add(SystemLanguage.German, "GUT");
		dictTranslate.Add(SystemLanguage.Spanish, "BIEN");
		dictTranslate.Add(SystemLanguage.French, "BIEN");
		langStrings.Add(strKey, dictTranslate);

		//ПРЕВОСХОДНО
		strKey = "perfect";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "ПРЕВОСХОДНО");
		dictTranslate.Add(SystemLanguage.English, "PERFECT");
		dictTranslate.Add(SystemLanguage.German, "PERFEKT");
		dictTranslate.Add(SystemLanguage.Spanish, "PERFECTO");
		dictTranslate.Add(SystemLanguage.French, "PARFAIT");
		langStrings.Add(strKey, dictTranslate);

		//ПОБЕДА!
		strKey = "victory";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "ПОБЕДА!");
		dictTranslate.Add(SystemLanguage.English, "VICTORY!");
		dictTranslate.Add(SystemLanguage.German, "VICTORIA!");
		dictTranslate.Add(SystemLanguage.Spanish, "¡VICTORIA!");
		dictTranslate.Add(SystemLanguage.French, "VICTOIRE !");
		langStrings.Add(strKey, dictTranslate);

		//УРОВЕНЬ (перед номером уровня)
		strKey = "level";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		// Each "level" translation ends with a space so that callers can append the level number
		// directly, for example "LEVEL " + 12 gives "LEVEL 12".
		dictTranslate.Add(SystemLanguage.Russian, "УРОВЕНЬ ");
		dictTranslate.Add(SystemLanguage.English, "LEVEL ");
		dictTranslate.Add(SystemLanguage.German, "LEVEL ");
		dictTranslate.Add(SystemLanguage.Spanish, "NIVEL ");
		dictTranslate.Add(SystemLanguage.French, "NIVEAU ");
		langStrings.Add(strKey, dictTranslate);

		//ЗАДАНИЕ
		strKey = "task";
		dictTranslate = new Dictionary<SystemLanguage, string>();
		dictTranslate.Add(SystemLanguage.Russian, "ЗАДАНИЕ");
		dictTranslate.Add(SystemLanguage.English, "TASK");
		dictTranslate.Add(SystemLanguage.German, "AUFGABE");
		dictTranslate.Add(SystemLanguage.Spanish, "TAREA");
		dictTranslate.Add(SystemLanguage.French, "TÂCHE");
		// After this block the table holds 22 keys, each with five languages.
		langStrings.Add(strKey, dictTranslate);
	}

	//возвращает перевод при переданном id языка и ключе текста
	public string GetText(SystemLanguage lang, string key)
	{
		// The empty string is returned both for an unknown key and for a known key without that
		// language, so callers can't tell the two cases apart. A null key makes ContainsKey throw
		// ArgumentNullException.
		string retStr = string.Empty;
		if(langStrings.ContainsKey(key))
		{
			Dictionary<SystemLanguage, string> dictTranslate = langStrings[key];
			// The language is checked before indexing, which avoids the KeyNotFoundException the
			// indexer would throw. For example, GetText(SystemLanguage.Japanese, "map") finds the
			// key, misses the language, and returns "".
			if(dictTranslate.ContainsKey(lang))
			{
				retStr = dictTranslate[lang];
			}
		}
		return retStr;
	}

	//возвращает перевод на языке игрока по ключу текста
	public string GetText(string key)
	{
		string retStr = string.Empty;
		// The player's language is read on every call, so a change to langName takes effect on the
		// next lookup without rebuilding the table. ControlGame.Instance and its playerData must
		// be non-null when this runs.
		SystemLanguage lang = ControlGame.Instance.playerData.langName;
		if(langStrings.ContainsKey(key))
		{
			Dictionary<SystemLanguage, string> dictTranslate = langStrings[key];
			if(dictTranslate.ContainsKey(lang))
			{
				retStr = dictTranslate[lang];
			}
		}
		return retStr;
	}
}
