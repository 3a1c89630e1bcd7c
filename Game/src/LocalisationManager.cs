/*
 * Holds one static string table per language and returns the text for an ID. GetString chooses a
 * table from a language code and falls back to the ID itself when the code or the key is unknown.
 * The tables are built once, when the class is first used, and are only read afterwards. Example:
 * GetString("EN_uk", "win") returns "You won!", GetString("EN_uk", "score") returns "score", and
 * GetString("FR_fr", "win") returns "win".
 */
using System.Collections.Generic;
using UnityEngine;

public static class LocalisationManager
    {
        /// <summary>
        /// Used for the code "ES_es". Each table holds exactly the keys intro, win and lose, so a
        /// new key must be added to every table, or that language shows the raw ID.
        /// </summary>
        static Dictionary<string, string> Spanish = new Dictionary<string, string>()
        {
            {"intro", "> >Año 2038. >Los excesos de la sociedad han condenado a la humanidad a la extinción. >Por suerte, >tengo un plan infalible para salvar el mundo. >Gracias a la respetable organización 'Aliens Welcome', >he conseguido unas pastillas de alta tecnología que me han permitido recuperar un mensaje de nuestros gloriosos antepasados, >los jotinianos. >En el momento álgido de la experiencia, >me TRANSMITIERON las coordenadas de una antigua pirámide construida hace miles de años bajo su tutela. >Mi objetivo es claro, >debo entrar en la pirámide y activar el sistema de comunicaciones para TRANSMITIR un mensaje de ayuda a los jotinianos. >Por desgracia, >el interior de la pirámide está completamente a oscuras. >Parece que en la entrada hay un espejo, >me veré obligado a utilizar mi intelecto superior para TRANSMITIR la luz hasta el sistema de >TRANSMISIONES..."},
            {"win", "¡Has ganado!"},
            {"lose", "¡Has perdido!"}
        };

        /// <summary>
        /// Used for "EN_uk". The '&gt;' markers inside the intro strings are part of the data;
        /// GetString returns them unchanged and does no processing of its own.
        /// </summary>
        static Dictionary<string, string> English = new Dictionary<string, string>()
        {
            {"intro", "> >Year 2038. >Humanity’s excesses have condemned us to extinction. >Fortunately, >I have an infallible plan to save the world. >Thanks to the reliable organization 'Bienvenidos Alienígenas', >I’ve acquired some high-tech pills that have allowed me to retrieve a message from our venerable ancestors, >the jotinians. >On the climax of the experience, >they TRANSMITED me the coordinates of an ancient pyramid built under their supervision thousands of years ago. >My goal is clear, >I must enter the pyramid and activate the communications system to TRANSMIT a mayday message to the jotinians. >Unfortunately, >the interior of the pyramid is pitch dark. >There appears to be a mirror at the entrance, >it looks like I must use my superior intellect to TRANSMIT the light to the >TRANSMISSION system..."},
            {"win", "You won!"},
            {"lose", "You lost!"}
        };

        /// <summary>
        /// Used for "DE_de". Keys are compared with the default case-sensitive string comparer, so
        /// "Intro" would fall back to itself.
        /// </summary>
        static Dictionary<string, string> German = new Dictionary<string, string>()
        {
            {"intro", "> >Esto debe ser alemán. >Jahr 2038. >Die Exzesse der Menschheit haben uns zum Aussterben verurteilt. >Glücklicherweise habe ich einen unfehlbaren Plan, >um die Welt zu retten. >Dank der zuverlässigen Organisation 'Kosmici, witamy!' habe ich einige High-Tech-Pillen erworben, >mit denen ich eine Nachricht von unseren ehrwürdigen Vorfahren, >den Jotinianern, erhalten konnte. >Auf dem Höhepunkt der Erfahrung übertrugen sie mir die Koordinaten einer uralten Pyramide, >die vor Tausenden von Jahren unter ihrer Aufsicht gebaut worden war. >Mein Ziel ist klar, >ich muss die Pyramide betreten und das Kommunikationssystem aktivieren, >um eine Mayday-Nachricht an die Jotinianer zu senden. >Leider ist das Innere der Pyramide stockdunkel. >Es scheint einen Spiegel am Eingang zu geben, >es sieht so aus, >als ob ich meinen überlegenen Intellekt benutzen muss, >um das Licht in das ÜBERTRAGUNGS-System zu >übertragen..."},
            {"win", "Du hast gewonnen!"},
            {"lose", "Du hast verloren!"}
        };

        /// <summary>
        /// Used for "PT_pt". Each value is returned as stored, with no formatting or substitution.
        /// </summary>
        static Dictionary<string, string> Portuguese = new Dictionary<string, string>()
        {
            {"intro", "> >Ano 2038. >Os excessos da Humanidade nos condenaram à extinção. >Felizmente, >eu tenho um plano infalível para salvar o mundo. >Graças à confiável organização 'alieni  benvenuto', >eu obtive umas pílulas de tecnologia avançada que me permitiram obter uma mensagem de nossos veneráveis ancestrais, >os Jotinianos. >No auge da experiência, >eles TRANSMITIRAM a mim as coordenadas de uma antiga pirâmide >construida sob sua supervisão milhares de anos atrás. >Minha meta é clara, >eu tenho que entrar na pirâmide e ativar o sistema de comunicações >para TRANSMITIR um pedido de socorro aos Jotinianos. >Infelizmente, >o interior da pirâmide está escuro como breu. >Parece haver um espelho na entrada, >e que terei que utilizar meu intelecto superior para TRANSMITIR a luz para o sistema de >TRANSMISSÃO..."},
            {"win", "Você ganhou!"},
            {"lose", "Você perdeu!"}
        };

        /// <summary>
        /// Used for "IT_it". Each table is private, so the only way to read it is through
        /// GetString.
        /// </summary>
        static Dictionary<string, string> Italian = new Dictionary<string, string>()
        {
            {"intro", "> >Anno 2038. >Gli eccessi della società hanno condenato l’umanità all’estinzione. >Per fortuna, >ho un piano infallibile per salvare il mondo. >Grazie alla rispettabile organizzazione 'Bem-vindos Alienígenas', >ho ottenuto delle pastiche di alta tecnologia che mi hanno permesso di mettermi in contacto con i nostri gloriosi antenati, >Gli Jotiniani. >Nel momento clù della connessione >mi hanno TRASMESSO le coordinate di una antica piramide construita mille anni fa sotto la loro protezione (tutela). >Il mio obiettivo è chiaro: >devo entrare nella piramide e attivare il sistema di comunicazione per TRASMETTERE un messaggio di aiuto agli Jotiniani. >Per disgrazia, >l’interno della piramide è completamente buio. >Sembra che nell’entrata c'è uno specchio, >mi sentirò obligato a utilizzare il mio intelletto superiore per TRASMETTERE la luce fino al sistema di >TRASMISSIONE..."},
            {"win", "Hai vinto!"},
            {"lose", "Hai perso!"}
        };

        /// <summary>
        /// Used for "PL_pl". A new language needs both a table like this one and a matching case in
        /// GetString.
        /// </summary>
        static Dictionary<string, string> Polish = new Dictionary<string, string>()
        {
            { "intro", "> >Rok 2038. >Nadmierna eksploatacja Ziemi doprowadzi wkrótce do wyginiecia ludzkosci. >Szczesliwie, >opracowalem niezawodny plan ocalenia swiata. >Dzieki organizacji 'Willkommen Aliens' >znalazlem sie w posiadaniu zaawansowanych technologiczne kapsulek, >które pozwolily mi odzyskac wiadomosc pozostawiona przez naszych czcigodnych przodków – >Jotynian. >W kluczowym momencie doswiadczonej wizji przekazali mi oni wspólrzedne >starozytnej piramidy zbudowanej przez nich tysiace lat temu. >Mój cel jest jasny. >Musze wejsc do piramidy i aktywowac system komunikacyjny, >aby nadac wezwanie o pomoc do Jotynian. >Niestety we wnetrzu piramidy panuja nieprzeniknione ciemnosci. >Zdaje sie, >ze przy wejsciu znajduje sie lustro. >Musze je wykorzystac i z pomoca mojego niezwyklego intelektu odbic swiatlo tak, >aby dotarlo do systemu >nadawczego..." },
            { "win", "Wygrana!" },
            { "lose", "Przegrana!" }
        };

        /// <summary>
        /// Every path returns either a table value or id, so callers never get a missing-key
        /// exception for an unknown key.
        /// </summary>
        public static string GetString(string language, string id)
    {
        // The switch compares the codes exactly and case-sensitively, so "es_ES" matches no case
        // and returns id. A null language also goes to default and returns id.
        switch (language)
        {
            case "ES_es":
                // ContainsKey throws on a null key, so a null id fails only when the language
                // matches one of these cases. On the default path, a null id is returned as null.
                if (Spanish.ContainsKey(id)) return Spanish[id];
                return id;
            case "EN_uk":
                if (English.ContainsKey(id))return English[id];
                return id;
            case "DE_de":
                if(German.ContainsKey(id)) return German[id];
                return id;
            case "PT_pt":
                if(Portuguese.ContainsKey(id))return Portuguese[id];
                return id;
            case "IT_it":
                if(Italian.ContainsKey(id))return Italian[id];
                return id;
            case "PL_pl":
                if(Polish.ContainsKey(id))return Polish[id];
                return id;
            // An unlisted language code returns the ID untranslated instead of falling back to
            // another language.
            default: return id;
        }
    }
    }
