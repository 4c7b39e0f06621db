/*
 * Builds, once, the lookup tables that turn on-screen items and messages into display text in one
 * of four languages. Item text is a two-step lookup: an object name such as "ButtonPalletteFile"
 * maps through itemDescription to the English "SAVED PROGRAMS", and that value is then looked up
 * in a language table; french, for example, gives "PROGRAMMES ENREGISTRÉS". Dialog and status
 * messages skip the first step: translation is an array indexed by (int)Constants.languageType,
 * and each slot maps a message key straight to that language's text. The static constructor fills
 * every table, and nothing else in the class writes to them.
 */
using System.Collections.Generic;

/// <summary>
/// Static, so there are no instances and all state lives in the public static fields below. They
/// are not readonly, so other code can reassign or edit them after the constructor runs; the
/// contents described here are only what the constructor leaves behind.
/// </summary>
public static class ItemDescription {
    /*
        There are two dictionaries: 'itemDescription', and 'english'
        When an item is placed on the pallette it's description is added to the pallette slot.
        It's description is taken from 'itemDescription'

        The description is then looked up in the dictionary of the editor's language to get the displayed text
        e.g. 'icn_output_eyes' gives 'EYES COLOR' in 'itemDescription', which 'english' turns into 'EYES COLOR'
    */

    #region Dictionary
    public static Dictionary<string, string> itemDescription;
    /// <summary>
    /// Identity table: each of its 27 keys maps to itself. English lookups therefore take the same
    /// two-step path as the other languages and return the itemDescription text unchanged.
    /// </summary>
    public static Dictionary<string, string> english;
    /// <summary>
    /// Keyed by the English itemDescription values. It holds all 27 of them, so any value from
    /// itemDescription resolves here.
    /// </summary>
    public static Dictionary<string, string> french;
    /// <summary>
    /// Has the same 27 English keys as french and dutch. A description added to itemDescription
    /// needs a matching entry here and in every other language table, or that lookup fails for this
    /// language only.
    /// </summary>
    public static Dictionary<string, string> spanishmexico;
    /// <summary>
    /// Also covers all 27 English keys. A few values, such as the robot names and "ROBOT UPDATER",
    /// are the English text itself.
    /// </summary>
    public static Dictionary<string, string> dutch;

    //开始传入的语言编号，是index，不是string！
    public static Dictionary<string, string>[] translation;

    /// <summary>
    /// The runtime runs a static constructor once, before the first access to any static member.
    /// Dictionary.Add throws on a duplicate key, so a repeated key anywhere below makes type
    /// initialization fail. Every later use of ItemDescription would then throw
    /// TypeInitializationException instead of returning text.
    /// </summary>
    static ItemDescription() {
        /*
            Whenever there is an 'item' on the pallette it will get its description from here
        */
        itemDescription = new Dictionary<string, string>();
        // Keys are object names and use the default ordinal, case-sensitive comparer. A lookup
        // must match the name exactly, e.g. "icn_output_moveforward", not
        // "Icn_Output_MoveForward".
        itemDescription.Add("icn_output_moveforward", "FORWARD");
        itemDescription.Add("icn_output_turn90r", "RIGHT");
        itemDescription.Add("icn_output_turn90l", "LEFT");
        itemDescription.Add("icn_output_stop", "STOP");
        itemDescription.Add("icn_output_turn180r", "RIGHT U-TURN");
        itemDescription.Add("icn_output_turn180l", "LEFT U-TURN");
        itemDescription.Add("icn_output_sound", "SOUND OUTPUT");
        itemDescription.Add("icn_output_comair", "SEND DATA");
        itemDescription.Add("icn_output_eyes", "EYES COLOR");
        itemDescription.Add("icn_output_timer", "DELAY");

        // Input commands follow the same pattern as the output commands above: the icn_input_ name
        // maps to an English label, which the language tables then translate.
        itemDescription.Add("icn_input_comair", "RECEIVE DATA");
        itemDescription.Add("icn_input_btn", "BUTTON INPUT");
        itemDescription.Add("icn_input_sound", "SOUND INPUT");
        itemDescription.Add("icn_input_servo", "TWIST INPUT");

        itemDescription.Add("icn_function_link", "LINK COMMAND");

        // Not every key is a command icon; buttons are described here too. The text comes from the
        // table, not from the name: "icn_start" yields "DELETE PROGRAM", which french turns into
        // "SUPPRIMER LE PROGRAMME".
        itemDescription.Add("Button3DPlay", "PLAY ANIMATION");
        itemDescription.Add("icn_start", "DELETE PROGRAM");
        itemDescription.Add("Button3DTick", "SAVE OR DOWNLOAD PROGRAM");
        itemDescription.Add("Button3DClose", "STOP ANIMATION");

        itemDescription.Add("ButtonAudioRecord", "RECORD VOICE");

        // Robot buttons map to robot names, and every language table maps those names to
        // themselves.
        itemDescription.Add("ButtonRedRobot", "MAGNA MUSTACHE");
        itemDescription.Add("ButtonGreenRobot", "ZAPP RECTANGULAR");
        itemDescription.Add("ButtonBlueRobot", "A.C.E. STEEL");

        itemDescription.Add("RobotUpdaterSoftware", "ROBOT UPDATER");

        // The last three entries label the palette buttons. Like the command entries, they go
        // through a language table before being shown.
        itemDescription.Add("ButtonPalletteCommand", "COMMANDS");
        itemDescription.Add("ButtonPalletteSound", "SOUNDS");
        itemDescription.Add("ButtonPalletteFile", "SAVED PROGRAMS");

        // The 'itemDescription' name for the item is checked in the dictionary of the editor's language
        english = new Dictionary<string, string> ();
        // So it basically just reconverts the 'itemDescription' into the editor's language
        /*
            E.g.: 
            'itemDescription' = "DELETE PROGRAM"
            Then if the editor's language is french it will look up "DELETE PROGRAM" in french:
            french.Add("DELETE PROGRAM", "SUPPRIMER LE PROGRAMME");
            and return the field value (SUPPRIMER LE PROGRAMME)
        */
        
        // English is already displayed, so the 'english' and 'itemDescription' dictionaries are just converting back into the same
        english.Add("FORWARD", "FORWARD");
        english.Add("RIGHT", "RIGHT");
        english.Add("LEFT", "LEFT");
        english.Add("STOP", "STOP");
        english.Add("RIGHT U-TURN", "RIGHT U-TURN");
        english.Add("LEFT U-TURN", "LEFT U-TURN");
        english.Add("SOUND OUTPUT", "SOUND OUTPUT");
        english.Add("SEND DATA", "SEND DATA");
        english.Add("EYES COLOR", "EYES COLOR");
        english.Add("DELAY", "DELAY");

        english.Add("RECEIVE DATA", "RECEIVE DATA");
        english.Add("BUTTON INPUT", "BUTTON INPUT");
        english.Add("SOUND INPUT", "SOUND INPUT");
        english.Add("TWIST INPUT", "TWIST INPUT");

        english.Add("LINK COMMAND", "LINK COMMAND");

        english.Add("PLAY ANIMATION", "PLAY ANIMATION");
        english.Add("DELETE PROGRAM", "DELETE PROGRAM");
        english.Add("SAVE OR DOWNLOAD PROGRAM", "SAVE OR DOWNLOAD PROGRAM");
        english.Add("STOP ANIMATION", "STOP ANIMATION");

        english.Add("RECORD VOICE", "RECORD VOICE");

        english.Add("MAGNA MUSTACHE", "MAGNA MUSTACHE");
        english.Add("ZAPP RECTANGULAR", "ZAPP RECTANGULAR");
        english.Add("A.C.E. STEEL", "A.C.E. STEEL");

        english.Add("ROBOT UPDATER", "ROBOT UPDATER");

        english.Add("COMMANDS", "COMMANDS");
        english.Add("SOUNDS", "SOUNDS");
        english.Add("SAVED PROGRAMS", "SAVED PROGRAMS");

        // Example path: "icn_output_turn90r" gives "RIGHT" in itemDescription, and this table
        // turns that into "VIRAGE À DROITE".
        french = new Dictionary<string, string>();
        french.Add("FORWARD", "AVANCE");
        french.Add("RIGHT", "VIRAGE À DROITE");
        french.Add("LEFT", "VIRAGE À GAUCHE");
        french.Add("STOP", "ARRÊT");
        french.Add("RIGHT U-TURN", "DEMI-TOUR DROITE");
        french.Add("LEFT U-TURN", "DEMI-TOUR GAUCHE");
        french.Add("SOUND OUTPUT", "LECTURE DE SON");
        french.Add("SEND DATA", "ENVOI DES DONNÉES");
        french.Add("EYES COLOR", "COULEUR DES YEUX");
        french.Add("DELAY", "MISE EN PAUSE");

        french.Add("RECEIVE DATA", "RECEPTION DES DONNÉES  ");
        french.Add("BUTTON INPUT", "APPUYER SUR UN BOUTON");
        french.Add("SOUND INPUT", "ÉCOUTER UN SON");
        french.Add("TWIST INPUT", "TOURNER LE MOTEUR");

        french.Add("LINK COMMAND", "LIER UNE COMMANDE");

        french.Add("PLAY ANIMATION", "LIRE L'ANIMATION");
        french.Add("DELETE PROGRAM", "SUPPRIMER LE PROGRAMME");
        french.Add("SAVE OR DOWNLOAD PROGRAM", "ENREGISTRER OU TÉLÉCHARGER LE PROGRAMME");
        french.Add("STOP ANIMATION", "ARRÊTER L'ANIMATION");

        french.Add("RECORD VOICE", "ENREGISTRER DES PAROLES");

        french.Add("MAGNA MUSTACHE", "MAGNA MUSTACHE");     // Magna keeps its english name
        french.Add("ZAPP RECTANGULAR", "ZAPP RECTANGULAR"); // Zapp keeps its english name
        french.Add("A.C.E. STEEL", "A.C.E. STEEL");         // Ace keeps its english name

        // Unlike the robot names just above, this entry gets a French text.
        french.Add("ROBOT UPDATER", "METTRE À JOUR LE ROBOT");

        french.Add("COMMANDS", "COMMANDES");
        french.Add("SOUNDS", "SONS");
        french.Add("SAVED PROGRAMS", "PROGRAMMES ENREGISTRÉS");

        // Same 27 keys as french, in the same order. Only the values differ.
        spanishmexico = new Dictionary<string, string>();
        spanishmexico.Add("FORWARD", "ADELANTE");
        spanishmexico.Add("RIGHT", "VUELTA A LA DERECHA");
        spanishmexico.Add("LEFT", "VUELTA A LA IZQUIERDA");
        spanishmexico.Add("STOP", "DETENERSE");
        spanishmexico.Add("RIGHT U-TURN", "VUELTA EN U A LA DERECHA");
        spanishmexico.Add("LEFT U-TURN", "VUELTA EN U A LA IZQUIERDA");
        spanishmexico.Add("SOUND OUTPUT", "REPRODUCIR SONIDOS");
        spanishmexico.Add("SEND DATA", "ENVIAR DATOS");
        spanishmexico.Add("EYES COLOR", "COLOR DE OJOS");
        spanishmexico.Add("DELAY", "PAUSA");

        spanishmexico.Add("RECEIVE DATA", "RECIBIR DATOS");
        spanishmexico.Add("BUTTON INPUT", "SELECCIONAR BOTÓN");
        spanishmexico.Add("SOUND INPUT", "SELECCIONAR SONIDO");
        spanishmexico.Add("TWIST INPUT", "SELECCIONAR GIRO");

        spanishmexico.Add("LINK COMMAND", "COMANDO DE ENLACE");

        spanishmexico.Add("PLAY ANIMATION", "REPRODUCIR ANIMACIÓN");
        spanishmexico.Add("DELETE PROGRAM", "ELIMINAR PROGRAMACIÓN");
        spanishmexico.Add("SAVE OR DOWNLOAD PROGRAM", "GUARDAR O DESCARGAR PROGRAMACIÓN");
        spanishmexico.Add("STOP ANIMATION", "DETENER ANIMACIÓN");

        spanishmexico.Add("RECORD VOICE", "GRABAR VOZ");

        spanishmexico.Add("MAGNA MUSTACHE", "MAGNA MUSTACHE");
        spanishmexico.Add("ZAPP RECTANGULAR", "ZAPP RECTANGULAR");
        spanishmexico.Add("A.C.E. STEEL", "A.C.E. STEEL");

        spanishmexico.Add("ROBOT UPDATER", "ACTUALIZADOR DE ROBOT");

        spanishmexico.Add("COMMANDS", "COMANDOS");
        spanishmexico.Add("SOUNDS", "SONIDOS");
        spanishmexico.Add("SAVED PROGRAMS", "PROGRAMACIONES GUARDADAS");

        // Same 27 English keys as the other language tables.
        dutch = new Dictionary<string, string>();
        dutch.Add("FORWARD", "VOORUIT");
        dutch.Add("RIGHT", "RECHTS");
        dutch.Add("LEFT", "LINKS");
        dutch.Add("STOP", "STOPPEN");
        dutch.Add("RIGHT U-TURN", "U-BOCHT NAAR RECHTS");
        dutch.Add("LEFT U-TURN", "U-BOCHT NAAR LINKS");
        dutch.Add("SOUND OUTPUT", "GELUID");            
        dutch.Add("SEND DATA", "GEGEVENS VERZENDEN");
        dutch.Add("EYES COLOR", "OOGKLEUR");            
        dutch.Add("DELAY", "VERTRAGING");

        dutch.Add("RECEIVE DATA", "GEGEVENS ONTVANGEN");
        dutch.Add("BUTTON INPUT", "KNOPINVOER");
        dutch.Add("SOUND INPUT", "GELUIDSINVOER");
        dutch.Add("TWIST INPUT", "DRAAI-INVOER");

        dutch.Add("LINK COMMAND", "COMMANDO KOPPELEN");

        dutch.Add("PLAY ANIMATION", "ANIMATIE AFSPELEN");
        dutch.Add("DELETE PROGRAM", "PROGRAMMA VERWIJDEREN");
        dutch.Add("SAVE OR DOWNLOAD PROGRAM", "PROGRAMMA OPSLAAN OF DOWNLOADEN");
        dutch.Add("STOP ANIMATION", "ANIMATIE STOPPEN");

        dutch.Add("RECORD VOICE", "SPRAAKBERICHT OPNEMEN");

        dutch.Add("MAGNA MUSTACHE", "MAGNA MUSTACHE");
        dutch.Add("ZAPP RECTANGULAR", "ZAPP RECTANGULAR");
        dutch.Add("A.C.E. STEEL", "A.C.E. STEEL");

        // Here the value equals the key, so Dutch shows this label in English, as it does the
        // robot names.
        dutch.Add("ROBOT UPDATER", "ROBOT UPDATER");

        dutch.Add("COMMANDS", "COMMANDO'S");
        dutch.Add("SOUNDS", "GELUIDEN");
        dutch.Add("SAVED PROGRAMS", "OPGESLAGEN PROGRAMMA'S");

        /*
            Dynamic Speech Strings:

            Certain instances of free speech and not direct copy text will also be generated using the same type of
            dictionaries noted above.

            For example, the software has one free speech option for deleting an entire program.  The software request
            that the user confirm that they actually wish to delete the entire program.   This dialog is translated
            as well, so it is handled in a similar manner as above.

        */
        translation = new Dictionary<string, string>[4];
        // Every slot must hold an empty dictionary before the Add calls below; a new array's
        // elements start as null, so adding to them would throw during type initialization. Each
        // (int)Constants.languageType value used below must also lie within 0..3, the bounds of
        // this four-slot array.
        for (int i = 0; i < translation.Length; i++) {
            translation[i] = new Dictionary<string, string>();
        }

        // English message table. Each of the four language slots gets the same 17 keys, so a key
        // found for one language is found for all of them.
        translation[(int)Constants.languageType.Eng].Add("PLAYCREATESOUNDFILE", "PLAY OR CREATE A SOUND FILE");
        translation[(int)Constants.languageType.Eng].Add("YES", "YES");
        translation[(int)Constants.languageType.Eng].Add("NO", "NO");
        translation[(int)Constants.languageType.Eng].Add("DELETEPROGRAM", "ARE YOU SURE YOU WANT TO DELETE THE WHOLE PROGRAM?");

        translation[(int)Constants.languageType.Eng].Add("NAMEBEHAVIOUR", "NAME YOUR BEHAVIOUR");
        translation[(int)Constants.languageType.Eng].Add("PROGRAMSAVECONNECTROBOTDOWNLOAD", "PROGRAM SAVED IN COMPUTER. PLEASE CONNECT ROBOT TO DOWNLOAD");
        translation[(int)Constants.languageType.Eng].Add("CONNECTROBOTDOWNLOAD", "PLEASE CONNECT THE ROBOT TO DOWNLOAD");
        // From here the keys are mixed case, and lookups respect case: "Filenameisempty" is found,
        // but "FILENAMEISEMPTY" is not. A miss makes the Dictionary indexer throw
        // KeyNotFoundException, while TryGetValue returns false.
        translation[(int)Constants.languageType.Eng].Add("Filenameisempty", "Filename is empty!");
        translation[(int)Constants.languageType.Eng].Add("Toomanyrecordedaudiofiles", "Too many recorded audio files, please remove some and try again.");
        translation[(int)Constants.languageType.Eng].Add("Programfailedtodownload", "Program failed to download.");
        translation[(int)Constants.languageType.Eng].Add("Programdownloaded", "Program downloaded.");
        translation[(int)Constants.languageType.Eng].Add("Thereisemptycommnadinrow", "There is empty commnad in row, can't proceed.");
        // The 30 appears both in the key and in each language's text, so all four entries must
        // change together to stay consistent.
        translation[(int)Constants.languageType.Eng].Add("Maximumtimeoutis30seconds", "Maximum timeout is 30 seconds");
        translation[(int)Constants.languageType.Eng].Add("Thereisnomicrophoneattached", "There is no microphone attached!");
        translation[(int)Constants.languageType.Eng].Add("Audioisempty", "Audio is empty!");
        translation[(int)Constants.languageType.Eng].Add("Saved", "Saved!");
        // The text starts at the verb and contains a \n line break, so it only forms a full
        // sentence after text placed in front of it. The entry for each language follows the same
        // pattern.
        translation[(int)Constants.languageType.Eng].Add("Filenamealreadyexist", "already exist.\nDo you want to replace it?");

        translation[(int)Constants.languageType.French].Add("PLAYCREATESOUNDFILE", "LIRE OU CRÉER UN FICHIER AUDIO");
        translation[(int)Constants.languageType.French].Add("YES", "OUI");
        translation[(int)Constants.languageType.French].Add("NO", "NON");
        translation[(int)Constants.languageType.French].Add("DELETEPROGRAM", "VOULEZ-VOUS VRAIMENT SUPPRIMER TOUT LE PROGRAMME\u00A0?");

        translation[(int)Constants.languageType.French].Add("NAMEBEHAVIOUR", "NOMMEZ VOTRE SÉQUENCE");
        translation[(int)Constants.languageType.French].Add("PROGRAMSAVECONNECTROBOTDOWNLOAD", "PROGRAMME ENREGISTRÉ SUR L'ORDINATEUR. BRANCHEZ LE ROBOT POUR LE TÉLÉCHARGEMENT.");
        translation[(int)Constants.languageType.French].Add("CONNECTROBOTDOWNLOAD", "BRANCHEZ LE ROBOT POUR LE TÉLÉCHARGEMENT.");
        translation[(int)Constants.languageType.French].Add("Filenameisempty", "Nom de fichier vide\u00A0!");
        translation[(int)Constants.languageType.French].Add("Toomanyrecordedaudiofiles", "Fichiers audio enregistrés trop nombreux, veuillez en supprimer certains, puis réessayer.");
        translation[(int)Constants.languageType.French].Add("Programfailedtodownload", "Téléchargement du programme impossible.");
        translation[(int)Constants.languageType.French].Add("Programdownloaded", "Téléchargement du programme effectué.");
        translation[(int)Constants.languageType.French].Add("Thereisemptycommnadinrow", "Commande vide sur la ligne, impossible de continuer.");
        translation[(int)Constants.languageType.French].Add("Maximumtimeoutis30seconds", "Délai maximum\u00A0: 30\u00A0secondes");
        translation[(int)Constants.languageType.French].Add("Thereisnomicrophoneattached", "Pas de microphone branché\u00A0!");
        translation[(int)Constants.languageType.French].Add("Audioisempty", "Audio vide\u00A0!");
        translation[(int)Constants.languageType.French].Add("Saved", "Sauvegardé\u00A0!");
        translation[(int)Constants.languageType.French].Add("Filenamealreadyexist", "existant.\nVoulez-vous le remplacer\u00A0?");

        // Spanish-Mexico messages carry the same 17 keys as the English slot.
        translation[(int)Constants.languageType.SpanishMexico].Add("PLAYCREATESOUNDFILE", "REPRODUCIR O CREAR UN ARCHIVO DE SONIDO");
        translation[(int)Constants.languageType.SpanishMexico].Add("YES", "SÍ");
        translation[(int)Constants.languageType.SpanishMexico].Add("NO", "NO");
        translation[(int)Constants.languageType.SpanishMexico].Add("DELETEPROGRAM", "¿ESTÁ SEGURO QUE DESEA ELIMINAR TODA LA PROGRAMACIÓN?");

        translation[(int)Constants.languageType.SpanishMexico].Add("NAMEBEHAVIOUR", "AGREGAR UN NOMBRE A LA PROGRAMACIÓN");
        translation[(int)Constants.languageType.SpanishMexico].Add("PROGRAMSAVECONNECTROBOTDOWNLOAD", "PROGRAMACIÓN GUARDADA EN LA COMPUTADORA. CONECTE EL ROBOT PARA DESCARGAR.");
        translation[(int)Constants.languageType.SpanishMexico].Add("CONNECTROBOTDOWNLOAD", "CONECTE EL ROBOT PARA DESCARGAR.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Filenameisempty", "El nombre de archivo está vacío.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Toomanyrecordedaudiofiles", "Hay demasiados archivos de audio grabados, elimine algunos e intente de nuevo.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Programfailedtodownload", "No se pudo descargar el programa.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Programdownloaded", "Programa descargado.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Thereisemptycommnadinrow", "Hay un comando vacío en fila, no se puede continuar.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Maximumtimeoutis30seconds", "El tiempo de espera máximo es 30 segundos.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Thereisnomicrophoneattached", "No hay ningún micrófono conectado.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Audioisempty", "El audio está vacío.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Saved", "Guardado.");
        translation[(int)Constants.languageType.SpanishMexico].Add("Filenamealreadyexist", "ya existe.\n¿Desea reemplazarlo?");

        // Dutch messages carry the same 17 keys. Once the last entry is added the constructor
        // ends, and every table is complete before any caller can read it.
        translation[(int)Constants.languageType.Dutch].Add("PLAYCREATESOUNDFILE", "GELUIDSBESTAND AFSPELEN OF MAKEN");
        translation[(int)Constants.languageType.Dutch].Add("YES", "JA");
        translation[(int)Constants.languageType.Dutch].Add("NO", "NEE");
        translation[(int)Constants.languageType.Dutch].Add("DELETEPROGRAM", "WEET JE ZEKER DAT JE HET HELE PROGRAMMA WILT VERWIJDEREN?");

        translation[(int)Constants.languageType.Dutch].Add("NAMEBEHAVIOUR", "VOER EEN NAAM IN");
        translation[(int)Constants.languageType.Dutch].Add("PROGRAMSAVECONNECTROBOTDOWNLOAD", "PROGRAMMA OPGESLAGEN OP DE COMPUTER. MAAK VERBINDING MET DE ROBOT OM TE DOWNLOADEN.");
        translation[(int)Constants.languageType.Dutch].Add("CONNECTROBOTDOWNLOAD", "MAAK VERBINDING MET DE ROBOT OM TE DOWNLOADEN.");
        translation[(int)Constants.languageType.Dutch].Add("Filenameisempty", "Bestandsnaam is leeg.");
        translation[(int)Constants.languageType.Dutch].Add("Toomanyrecordedaudiofiles", "Te veel audiobestanden, verwijder enkele bestanden en probeer het opnieuw.");
        translation[(int)Constants.languageType.Dutch].Add("Programfailedtodownload", "Programma downloaden is mislukt.");
        translation[(int)Constants.languageType.Dutch].Add("Programdownloaded", "Programma gedownload.");
        translation[(int)Constants.languageType.Dutch].Add("Thereisemptycommnadinrow", "Het commando is leeg, kan niet doorgaan.");
        translation[(int)Constants.languageType.Dutch].Add("Maximumtimeoutis30seconds", "Maximale time-out is 30 seconden");
        translation[(int)Constants.languageType.Dutch].Add("Thereisnomicrophoneattached", "Er is geen microfoon aangesloten.");
        translation[(int)Constants.languageType.Dutch].Add("Audioisempty", "Audio is leeg.");
        translation[(int)Constants.languageType.Dutch].Add("Saved", "Opgeslagen.");
        translation[(int)Constants.languageType.Dutch].Add("Filenamealreadyexist", "bestaat al.\nWil je het bestand vervangen?");
    }
    #endregion
}
