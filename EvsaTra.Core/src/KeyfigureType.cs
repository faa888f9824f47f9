namespace EvsaTra.Core
{
    /// <summary>
    /// Every member has an explicit value, so reordering or inserting declarations leaves the
    /// numbers unchanged; 0 to 52 are all taken, so a new member needs 53 or higher.
    /// </summary>
    public enum KeyfigureType
    {
        /// <summary>
        /// Distanz
        /// </summary>
        Distance = 0,

        /// <summary>
        /// Aktuelle Höhe über NN
        /// </summary>
        CurrentElevation = 1,

        /// <summary>
        /// Durchschnittsgeschwindigkeit
        /// </summary>
        AverageSpeed = 2,

        /// <summary>
        /// Aktuelle Geschwindigkeit
        /// </summary>
        CurrentSpeed = 3,

        /// <summary>
        /// Verbrauchte Kalorien
        /// </summary>
        KCal = 4,

        /// <summary>
        /// Geschätzter Kalorienverbrauch
        /// </summary>
        KCalEstimated = 5,

        /// <summary>
        /// Aktuelle Leistung
        /// </summary>
        Power = 6,

        /// <summary>
        /// Geschätzte Leistung
        /// </summary>
        PowerEstimated = 7,

        /// <summary>
        /// Gesamter Höhenanstieg
        /// </summary>
        Ascend = 8,

        /// <summary>
        /// Gesamt im Abstieg
        /// </summary>
        Descend = 9,

        /// <summary>
        /// Gesamt in Pause
        /// </summary>
        Pause = 10,

        /// <summary>
        /// Startzeit (YY:MM:DD HH:mm:ss)
        /// </summary>
        StartTime = 11,

        /// <summary>
        /// Endzeit (YY:MM:DD HH:mm:ss)
        /// </summary>
        StopTime = 12,

        /// <summary>
        /// Dauer/Aktuelle Zeit (HH:mm:ss)
        /// </summary>
        CurrentTime = 13,

        /// <summary>
        /// Dauer in Bewegung (HH:mm:ss)
        /// </summary>
        TimeInMotion = 14,

        /// <summary>
        /// Dauer in Pause (HH:mm:ss)
        /// </summary>
        TimeInPause = 15,

        /// <summary>
        /// Dauer gesamt (HH:mm:ss)
        /// </summary>
        TimeTotal = 16,

        /// <summary>
        /// Aktuelle Herzfrequenz
        /// </summary>
        CurrentHeartrate = 17,

        /// <summary>
        /// Aktuelle Trittfrequenz
        /// </summary>
        CurrentCadance = 18,

        /// <summary>
        /// Aktuelle Leistung
        /// </summary>
        CurrentPower = 19,

        /// <summary>
        /// Aktuelle Schritte
        /// </summary>
        CurrentSteps = 20,

        /// <summary>
        /// Schritte gesamt
        /// </summary>
        TotalSteps = 21,

        /// <summary>
        /// Maximalgeschwindigkeit
        /// </summary>
        MaxSpeed = 22,

        /// <summary>
        /// Tempo
        /// </summary>
        Pace = 23,

        /// <summary>
        /// Durchschnittliche Leistung
        /// </summary>
        AvgPower = 24,

        /// <summary>
        /// Normalisierte Leistung (NP)
        /// </summary>
        NormalizedPower = 25,

        /// <summary>
        /// Maximale Leistung
        /// </summary>
        MaxPower = 26,

        /// <summary>
        /// Maximale 20-Minuten-Leistung
        /// </summary>
        MaxPower_20min = 27,

        /// <summary>
        /// Maximale geschätzte Leistung
        /// </summary>
        MaxPower_estimated = 28,

        /// <summary>
        /// Maximale geschätzte 20-Minuten-Leistung
        /// </summary>
        MaxPower_20min_estimated = 29,

        /// <summary>
        /// Leistung in Bewegung
        /// </summary>
        PowerInMotion = 30,

        /// <summary>
        /// Geschätzte Leistung
        /// </summary>
        Power_Estimated = 31,

        /// <summary>
        /// Geschätzte normalisierte Leistung (eNP)
        /// </summary>
        NormalizedPower_Estimated = 32,

        /// <summary>
        /// Geschätzte Leistung in Bewegung
        /// </summary>
        PowerInMotion_Estimated = 33,

        /// <summary>
        /// Leistung-Gewichtsverhältnis
        /// </summary>
        PowerToWeightRatio = 34,

        /// <summary>
        /// Intensität (Leistung in Bezug auf FTP)
        /// </summary>
        Intensity = 35,

        /// <summary>
        /// Temperatur
        /// </summary>
        Temperature = 36,

        /// <summary>
        /// Windgeschwindigkeit
        /// </summary>
        WindSpeed = 37,

        /// <summary>
        /// Windrichtung
        /// </summary>
        WindDirection = 38,

        /// <summary>
        /// HerzFrequenz, in bpm
        /// </summary>
        HeartRate = 39,

        /// <summary>
        /// Maximal HerzFrequenz, in bpm
        /// </summary>
        MaxHeartRate = 40,

        /// <summary>
        /// Indoor, ja/nein
        /// </summary>
        Indoor = 41,

        /// <summary>
        /// Steigung, in %
        /// </summary>
        Gradient = 42,

        /// <summary>
        /// Intensität Faktor
        /// </summary>
        IF = 43,

        /// <summary>
        /// Intensität Faktor geschätzt
        /// </summary>
        IF_estimated = 44,

        /// <summary>
        /// Training Stress Score
        /// </summary>
        TSS = 45,

        /// <summary>
        /// Geschätzter Training Stress Score
        /// </summary>
        TSS_Estimated = 46,

        /// <summary>
        /// Durchschnitts-Herzfrequenz
        /// </summary>
        AverageHeartrate = 47,

        /// <summary>
        /// Minimal-Herzfrequenz
        /// </summary>
        MinHeartrate = 48,

        /// <summary>
        /// Maximal-Herzfrequenz
        /// </summary>
        MaxHeartrate = 49,

        /// <summary>
        /// Durchschnitts-Trittfrequenz
        /// </summary>
        AvgCadance = 50,

        /// <summary>
        /// Max-Trittfrequenz
        /// </summary>
        MaxCadance = 51,

        /// <summary>
        /// Min-Trittfrequenz
        /// </summary>
        MinCadance = 52
    }
}
