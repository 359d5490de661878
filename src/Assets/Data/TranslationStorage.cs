/*
 * Holds fixed UI text tables for eight languages, each a dictionary from an integer text id to a
 * display string. The static constructor builds all eight once, before the class is first used.
 * GetLanguageDictionary then picks one table by ELanguage value. Every table uses the same ids, 0
 * to 23 with no entry for 8, so one id means the same UI label in every language. Any id a caller
 * looks up must exist in the chosen table, because the tables are never changed after
 * construction.
 */
namespace Assets.Data
{
    using System.Collections.Generic;

    [System.Serializable]
    public static class TranslationStorage
    {
        /// <summary>
        /// English is also what GetLanguageDictionary returns for any language value it has no case
        /// for.
        /// </summary>
        static Dictionary<int, string> English;
        /// <summary>
        /// Like English, each of these fields is assigned only in the static constructor, so none
        /// is null once the class is usable.
        /// </summary>
        static Dictionary<int, string> German;
        static Dictionary<int, string> French;
        static Dictionary<int, string> Spanish;
        static Dictionary<int, string> Japanese;
        static Dictionary<int, string> Danish;
        static Dictionary<int, string> Norwegian;
        static Dictionary<int, string> Swedish;

        /// <summary>
        /// Returns the shared dictionary instance stored in the field, not a copy, so anything a
        /// caller adds or removes changes the table for every later caller.
        /// </summary>
        public static Dictionary<int, string> GetLanguageDictionary(ELanguage lang)
        {
            // Each of the eight named ELanguage cases maps to its own table; the order of the
            // cases has no effect.
            switch (lang)
            {
                case ELanguage.ENGLISH:
                    return English;

                case ELanguage.GERMAN:
                    return German;

                case ELanguage.FRENCH:
                    return French;

                case ELanguage.SPANISH:
                    return Spanish;

                case ELanguage.JAPANESE:
                    return Japanese;

                case ELanguage.DANISH:
                    return Danish;

                case ELanguage.NORWEGIAN:
                    return Norwegian;

                case ELanguage.SWEDISH:
                    return Swedish;

                // Reached by any value without a case above, such as an integer cast to ELanguage
                // outside the named members; the caller then gets English text rather than null.
                default:
                    return English;
            }
        }

        /// <summary>
        /// Runs once per application domain, before the first access to a static member.
        /// Dictionary.Add throws ArgumentException on a repeated key, and an exception here leaves
        /// the whole class unusable, so every id must appear at most once per table.
        /// </summary>
        static TranslationStorage()
        {
            // English
            English = new Dictionary<int, string>();

            // Main Menu
            English.Add(0, "Continue");
            // Ids 0 to 4 are the main menu labels, in the same order in every table.
            English.Add(1, "Play");
            English.Add(2, "Stats");
            English.Add(3, "Credits");
            English.Add(4, "Exit Game");

            // Season
            English.Add(5, "Spring");
            // Ids 5, 6, 7 and 9 are the four season names; Winter uses 9, and no table defines id
            // 8.
            English.Add(6, "Summer");
            English.Add(7, "Fall");
            English.Add(9, "Winter");

            // Stats Header
            English.Add(10, "Bonus");
            // Ids 10 and 19 are separate keys even though English gives both the text "Bonus".
            // Because of this, a language can word the stats header and the victory label
            // differently, as Spanish does with "Bonos" and "Extra".
            English.Add(11, "Level");

            // Credits
            English.Add(12, "Close");

            // Credits Items
            English.Add(13, "Director");
            // Ids 13 to 18 are role labels for the credits list, and id 12 is that screen's close
            // button.
            English.Add(14, "2D Artist/Animator");
            English.Add(15, "Composer");
            English.Add(16, "Game/Level Designer");
            English.Add(17, "Programmer");
            English.Add(18, "Sound Effects");

            // Victory
            English.Add(19, "Bonus");
            // Ids 19 to 22 belong to the victory screen. English uses "Goal" for id 20, while
            // several other tables use a par word for the same key.
            English.Add(20, "Goal");
            English.Add(21, "Best");
            English.Add(22, "Congratulations!");

            // Game Menu
            English.Add(23, "Bombs");


            // GERMAN
            German = new Dictionary<int, string>();

            // Main Menu
            German.Add(0, "Fortsetzen");
            // From here on, each language block repeats the English ids one for one, so a new id
            // has to be added to all eight tables to be found in every language.
            German.Add(1, "Spielen");
            German.Add(2, "Statistiken");
            German.Add(3, "Gutschrift");
            German.Add(4, "Beenden");

            // Season
            German.Add(5, "Lenz");
            German.Add(6, "Sommer");
            German.Add(7, "Herbst");
            German.Add(9, "Winter");

            // Stats Header
            German.Add(10, "Bonus");
            German.Add(11, "Stufe");

            // Credits
            German.Add(12, "Schließen");

            // Credits Items
            German.Add(13, "Direktor");
            German.Add(14, "2D Grafiker/Animator");
            German.Add(15, "Komponist");
            // Some tables keep this role label in English text; only the string differs, and the
            // key stays the same.
            German.Add(16, "Game/Level Designer");
            German.Add(17, "Programmierer");
            German.Add(18, "Soundeffekte");

            // Victory
            German.Add(19, "Bonus");
            German.Add(20, "Par");
            German.Add(21, "Beste");
            German.Add(22, "Glückwünsche!");

            // Game Menu
            German.Add(23, "Bomben");

            // FRENCH
            French = new Dictionary<int, string>();

            // Main Menu
            French.Add(0, "Continuer");
            // The French block follows the same id layout, including the gap at 8.
            French.Add(1, "Jouer");
            French.Add(2, "Statistiques");
            French.Add(3, "Honneur");
            French.Add(4, "Quitter le Jeu");

            // Season
            French.Add(5, "Printemps");
            French.Add(6, "Été");
            French.Add(7, "L'automne");
            French.Add(9, "Hiver");

            // Stats Header
            French.Add(10, "Prime");
            French.Add(11, "Niveau");

            // Credits
            French.Add(12, "Fermer");

            // Credits Items
            French.Add(13, "Le Directeur");
            French.Add(14, "2D Artiste/Animateur");
            French.Add(15, "Compositeur");
            French.Add(16, "Game/Level Designer");
            French.Add(17, "Programmeur");
            French.Add(18, "Effets Sonores");

            // Victory
            French.Add(19, "Prime");
            French.Add(20, "Par");
            French.Add(21, "Meilleur");
            French.Add(22, "Félicitations!");

            // Game Menu
            French.Add(23, "Bombes");

            // SPANISH
            Spanish = new Dictionary<int, string>();

            // Main Menu
            Spanish.Add(0, "Continuar");
            // The Spanish block follows the same id layout.
            Spanish.Add(1, "Jugar");
            Spanish.Add(2, "Estadísticas");
            Spanish.Add(3, "Créditos");
            Spanish.Add(4, "Salir de Juego");

            // Season
            Spanish.Add(5, "Primavera");
            Spanish.Add(6, "Verano");
            Spanish.Add(7, "Otoño");
            Spanish.Add(9, "Invierno");

            // Stats Header
            Spanish.Add(10, "Bonos");
            Spanish.Add(11, "Nivel");

            // Credits
            Spanish.Add(12, "Cerrar");

            // Credits Items
            Spanish.Add(13, "Director");
            Spanish.Add(14, "2D Artista / Animador");
            Spanish.Add(15, "Compositor");
            Spanish.Add(16, "Diseñador de Juego / Nivel");
            Spanish.Add(17, "Programador");
            Spanish.Add(18, "Efectos de Sonido");

            // Victory
            Spanish.Add(19, "Extra");
            Spanish.Add(20, "Par");
            Spanish.Add(21, "Mejor");
            Spanish.Add(22, "Cumplidos!");

            // Game Menu
            Spanish.Add(23, "Bombas");

            // JAPANESE
            Japanese = new Dictionary<int, string>();

            // Main Menu
            Japanese.Add(0, "続ける");
            // The Japanese strings are non-Latin literals, so the source file's encoding must keep
            // them intact for the table to hold the right text.
            Japanese.Add(1, "プレー");
            Japanese.Add(2, "統計");
            Japanese.Add(3, "キャスト");
            Japanese.Add(4, "ゲームを出す");

            // Season
            Japanese.Add(5, "春");
            Japanese.Add(6, "夏");
            Japanese.Add(7, "秋");
            Japanese.Add(9, "冬");

            // Stats Header
            Japanese.Add(10, "ボーナス");
            Japanese.Add(11, "レベル");

            // Credits
            Japanese.Add(12, "閉める");

            // Credits Items
            Japanese.Add(13, "ディレクタ");
            Japanese.Add(14, "2D画家/アニメーター");
            Japanese.Add(15, "コンポーザー");
            Japanese.Add(16, "ゲーム/レベル デザイナー");
            Japanese.Add(17, "プログラマー");
            Japanese.Add(18, "サウンドエフェクト");

            // Victory
            Japanese.Add(19, "ボーナス");
            Japanese.Add(20, "パー");
            Japanese.Add(21, "ベスト");
            Japanese.Add(22, "やった！");

            // Game Menu
            Japanese.Add(23, "ボム");

            // DANISH
            Danish = new Dictionary<int, string>();

            // Main Menu
            Danish.Add(0, "Fortsæt");
            // The Danish block follows the same id layout.
            Danish.Add(1, "Spil");
            Danish.Add(2, "Score");
            Danish.Add(3, "Medvirkende");
            Danish.Add(4, "Afslut Spil");

            // Season
            Danish.Add(5, "Forår");
            Danish.Add(6, "Sommer");
            Danish.Add(7, "Efterår");
            Danish.Add(9, "Vinter");

            // Stats Header
            Danish.Add(10, "Bonus");
            Danish.Add(11, "Nivuea");

            // Credits
            Danish.Add(12, "Luk");

            // Credits Items
            Danish.Add(13, "Leder");
            Danish.Add(14, "2D Grafiker/Animatør");
            Danish.Add(15, "Komponist");
            Danish.Add(16, "Spil/Niveau Designer");
            Danish.Add(17, "Programmør");
            Danish.Add(18, "Lyd Effekter");

            // Victory
            Danish.Add(19, "Bonus");
            Danish.Add(20, "Mål");
            Danish.Add(21, "Bedst");
            Danish.Add(22, "Tillykke!");

            // Game Menu
            Danish.Add(23, "Bomber");

            // NORWEGIAN
            Norwegian = new Dictionary<int, string>();

            // Main Menu
            Norwegian.Add(0, "Fortsett");
            // The Norwegian block follows the same id layout.
            Norwegian.Add(1, "Spill");
            Norwegian.Add(2, "Statistikk");
            Norwegian.Add(3, "Medvirkende");
            Norwegian.Add(4, "Avslutt");

            // Season
            Norwegian.Add(5, "Vår");
            Norwegian.Add(6, "Sommer");
            Norwegian.Add(7, "Høst");
            Norwegian.Add(9, "Vinter");

            // Stats Header
            Norwegian.Add(10, "Bonus");
            Norwegian.Add(11, "Nivå");

            // Credits
            Norwegian.Add(12, "Lukk");

            // Credits Items
            Norwegian.Add(13, "Direktør");
            Norwegian.Add(14, "2D kunstner/animatør");
            Norwegian.Add(15, "Komponist");
            Norwegian.Add(16, "Spill/Nivå Designer");
            Norwegian.Add(17, "Programmerer");
            Norwegian.Add(18, "Lydeffekter");

            // Victory
            Norwegian.Add(19, "Bonus");
            Norwegian.Add(20, "Mål");
            Norwegian.Add(21, "Beste");
            Norwegian.Add(22, "Tillykke!");

            // Game Menu
            Norwegian.Add(23, "Bomber");

            // SWEDISH
            Swedish = new Dictionary<int, string>();

            // Main Menu
            Swedish.Add(0, "Fortsätta");
            // The Swedish block follows the same id layout; it is the last table built, so all
            // eight exist once the constructor returns.
            Swedish.Add(1, "Spela");
            Swedish.Add(2, "Statistik");
            Swedish.Add(3, "Medverkande");
            Swedish.Add(4, "Avsluta");

            // Season
            Swedish.Add(5, "Vår");
            Swedish.Add(6, "Sommar");
            Swedish.Add(7, "Höst");
            Swedish.Add(9, "Vinter");

            // Stats Header
            Swedish.Add(10, "Bonus");
            Swedish.Add(11, "Nivå");

            // Credits
            Swedish.Add(12, "Gå ut");

            // Credits Items
            Swedish.Add(13, "Direktor");
            Swedish.Add(14, "2D konstnär/Animatør");
            Swedish.Add(15, "Komponist");
            Swedish.Add(16, "Spel/Level Designer");
            Swedish.Add(17, "Programmerare");
            Swedish.Add(18, "Ljudeffekter");

            // Victory
            Swedish.Add(19, "Bonus");
            Swedish.Add(20, "Mål");
            Swedish.Add(21, "Bäst");
            Swedish.Add(22, "Congratulations!");

            // Game Menu
            Swedish.Add(23, "Bomber");
        }
    }
}
