namespace VisualValoAce {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str, ou reconstruisez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Message {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Message() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VisualValoAce.Message", typeof(Message).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;utilisateur a annulé le contrôle avant de passer la demande à Quatevia.
        /// </summary>
        internal static string AJOUT_PANIER_ANNULE {
            get {
                return ResourceManager.GetString("AJOUT_PANIER_ANNULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ne sont utilisés dans le document EPOP que les séjours pour lesquels vous avez choisi un emplacement.
        /// </summary>
        internal static string EMPLACEMENT_EPOP {
            get {
                return ResourceManager.GetString("EMPLACEMENT_EPOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;exportation des paramètres a échoué.
        /// </summary>
        internal static string EXPORT_PARAM_KO {
            get {
                return ResourceManager.GetString("EXPORT_PARAM_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exportation des paramètres réalisée en toute sécurité.
        /// </summary>
        internal static string EXPORT_PARAM_OK {
            get {
                return ResourceManager.GetString("EXPORT_PARAM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier DGF créé.
        /// </summary>
        internal static string GENERATION_BASE_OK {
            get {
                return ResourceManager.GetString("GENERATION_BASE_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres d&apos;identification sauvegardés.
        /// </summary>
        internal static string IDENTIFICATION_ENREGISTREMENT_OK {
            get {
                return ResourceManager.GetString("IDENTIFICATION_ENREGISTREMENT_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;importation a échoué.
        /// </summary>
        internal static string IMPORT_PARAM_KO {
            get {
                return ResourceManager.GetString("IMPORT_PARAM_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importation réussie.
        /// </summary>
        internal static string IMPORT_PARAM_OK {
            get {
                return ResourceManager.GetString("IMPORT_PARAM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors du lancement de l&apos;exécutable epop.
        /// </summary>
        internal static string IMPOSSIBLE_LANCEMENT_EPOP {
            get {
                return ResourceManager.GetString("IMPOSSIBLE_LANCEMENT_EPOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez définir un répertoire de sauvegarde de vos fichiers XML.
        /// </summary>
        internal static string MSG_DIALOG_REPERTOIRE {
            get {
                return ResourceManager.GetString("MSG_DIALOG_REPERTOIRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La transmission de la signature a échouée.
        /// </summary>
        internal static string MSG_ERREUR_TRANSMISSION_SIGNATURE {
            get {
                return ResourceManager.GetString("MSG_ERREUR_TRANSMISSION_SIGNATURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La base Finess n&apos;est pas à jour, voulez-vous mettre à jour la base Finess ?.
        /// </summary>
        internal static string MSG_FINESS_ERREUR {
            get {
                return ResourceManager.GetString("MSG_FINESS_ERREUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le Numéro finess doit comporter 9 chiffres numériques.
        /// </summary>
        internal static string MSG_FINESS_MAL_SAISI {
            get {
                return ResourceManager.GetString("MSG_FINESS_MAL_SAISI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saisissez un numéro finess au format numérique 999999999.
        /// </summary>
        internal static string MSG_SAISI_FINESS {
            get {
                return ResourceManager.GetString("MSG_SAISI_FINESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisissez un statut d&apos;établissement.
        /// </summary>
        internal static string MSG_SAISI_STATUT_ETABLISSEMENT {
            get {
                return ResourceManager.GetString("MSG_SAISI_STATUT_ETABLISSEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déclarez au moins un emplacement.
        /// </summary>
        internal static string MSG_SELECT_EMPLACEMENT {
            get {
                return ResourceManager.GetString("MSG_SELECT_EMPLACEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selectionnez au moins un thème.
        /// </summary>
        internal static string MSG_THEME_SELECT {
            get {
                return ResourceManager.GetString("MSG_THEME_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue le traitement des calculs est arrêté.
        /// </summary>
        internal static string MSG_TRAITEMENT_ERREUR {
            get {
                return ResourceManager.GetString("MSG_TRAITEMENT_ERREUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier e-RSS a fait l&apos;objet d&apos;une valorisation complète, voulez-vous y ajouter les données nécessaires à l&apos;export XML ?.
        /// </summary>
        internal static string MSG_TRAITEMENT_FICHIER_RSS_OK {
            get {
                return ResourceManager.GetString("MSG_TRAITEMENT_FICHIER_RSS_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le général de signature a modifié les fichiers XML dans le dossier : {0}.
        /// </summary>
        internal static string MSG_XML_GENERER_OK {
            get {
                return ResourceManager.GetString("MSG_XML_GENERER_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune autorisation sur le dossier.
        /// </summary>
        internal static string NOT_AUTHORISATION {
            get {
                return ResourceManager.GetString("NOT_AUTHORISATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enregistrement des paramètres réalisé.
        /// </summary>
        internal static string PARAM_ENREGISTRER_OK {
            get {
                return ResourceManager.GetString("PARAM_ENREGISTRER_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification du répertoire de sauvegarde
        ///Ok.
        /// </summary>
        internal static string PARAM_REP_OK {
            get {
                return ResourceManager.GetString("PARAM_REP_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez renseigner le numéro finess.
        /// </summary>
        internal static string REMPLIR_FINESS {
            get {
                return ResourceManager.GetString("REMPLIR_FINESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez compléter le Nom et Prénom.
        /// </summary>
        internal static string REMPLIR_IDENTIFICATION {
            get {
                return ResourceManager.GetString("REMPLIR_IDENTIFICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez saisir un statut d&apos;établissement.
        /// </summary>
        internal static string REMPLIR_STATUT {
            get {
                return ResourceManager.GetString("REMPLIR_STATUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La récupération du répertoire par défaut dans la base de registre a provoqué une erreur pour lancer epop.
        /// </summary>
        internal static string REP_DEFAULT_EPOP_KO {
            get {
                return ResourceManager.GetString("REP_DEFAULT_EPOP_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le répertoire du programme EPOP n&apos;est pas défini dans votre base de registre.
        ///Vous serez informé dès que sa disponibilité sera exploitable dans cette version de Visu.
        ///Merci pour votre patience.
        /// </summary>
        internal static string REP_EPOP_KO {
            get {
                return ResourceManager.GetString("REP_EPOP_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le répertoire de sauvegarde n&apos;est pas activé, revérifier l&apos;option sur l&apos;onglet service agrafeur.
        /// </summary>
        internal static string REP_SAUVEGARDE_AGRAF {
            get {
                return ResourceManager.GetString("REP_SAUVEGARDE_AGRAF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le dossier de sauvegarde n&apos;est pas paramétré allez dans les préférences.
        /// </summary>
        internal static string REP_SAUVEGARDE_GENRSA {
            get {
                return ResourceManager.GetString("REP_SAUVEGARDE_GENRSA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une anomalie est survenue au cours du processus de valorisation {0}.
        /// </summary>
        internal static string TRAITEMENT_KO {
            get {
                return ResourceManager.GetString("TRAITEMENT_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le processus de valorisation est terminé.
        /// </summary>
        internal static string TRAITEMENT_OK {
            get {
                return ResourceManager.GetString("TRAITEMENT_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La version est incorrecte, Veuillez télécharger une nouvelle archive.
        /// </summary>
        internal static string VERSION_INCORRECT {
            get {
                return ResourceManager.GetString("VERSION_INCORRECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Générer des DAN au Format XML en {0} Secondes.
        /// </summary>
        internal static string XML_DAN_OK {
            get {
                return ResourceManager.GetString("XML_DAN_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le DPA au format XML a été produit en {0} Secondes.
        /// </summary>
        internal static string XML_DPA_OK {
            get {
                return ResourceManager.GetString("XML_DPA_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IDM généré en {0} Secondes.
        /// </summary>
        internal static string XML_IDM_OK {
            get {
                return ResourceManager.GetString("XML_IDM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à RCP généré en {0} Secondes.
        /// </summary>
        internal static string XML_RCP_OK {
            get {
                return ResourceManager.GetString("XML_RCP_OK", resourceCulture);
            }
        }
    }
}
