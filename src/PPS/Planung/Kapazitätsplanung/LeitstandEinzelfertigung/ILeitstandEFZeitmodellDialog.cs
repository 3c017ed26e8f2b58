namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    //######################################################################################################

    /// <summary>
    /// Interface für den Dialog für die Zeitmodelle.
    /// Stellt gemeinsame Funktionen für verschiedene DialogTypen (für Modell anlegen, bearbeiten, ansehen.)
    /// </summary>
    public interface ILeitstandEFZeitmodellDialog
    {
        /// <summary>
        /// Aktualisiert die Buttons
        /// </summary>
        void UpdateButtons();

        /// <summary>
        /// Übergabe des ausgewählten Panels.
        /// </summary>
        /// <param name="panel">Das neue ausgewählte Panel.</param>
        void Select(LeitstandEFZeitmodellPanel panel);
    }
}
