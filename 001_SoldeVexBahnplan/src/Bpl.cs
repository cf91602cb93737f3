using System;

namespace SoldeVex.Bahnplan;

public static class Bpl
{
    public const int Decimals = 4;

    /// <summary>
    /// Converts radians to degrees by multiplication, e.g. π/2 × RHO = 90. Divide to convert back.
    /// </summary>
    public const double RHO = 180d / Math.PI;

    /// <summary>
    /// Converts metres to millimetres, e.g. 1.5 × M2mm = 1500.
    /// </summary>
    public const double M2mm = 1000d;

    public const double ScreenResolution = 3770d;
}

public delegate void BplEventHandler(object sender, BplEventArgs e);

/// <summary>
/// Request or notification between the control, its dialogs and the host: Kennung names it, Value carries
/// its data, and the receiver answers through Response (read right after Invoke returns) or ErrorMessage.
/// </summary>
public class BplEventArgs : EventArgs
{
    public BplEventArgs(string kennung)
    {
        Kennung = kennung;
    }

    public BplEventArgs(string kennung, object value)
    {
        Kennung = kennung;
        Value = value;
    }

    /// <summary>
    /// Creates the args that a dialog raises, with the data handed to it by BplSetUserData.
    /// </summary>
    public BplEventArgs(string kennung, object value, object userdata)
    {
        Kennung = kennung;
        Value = value;
        Userdata = userdata;
    }

    public string Kennung { get; }

    public object Value { get; set; }

    public object Response { get; set; }

    public object Userdata { get; }

    public string ErrorMessage { get; set; }
}

public enum BplObjektart
{
    Unbestimmt = 0,

    Hauswand = 1,

    Innenwand = 2,

    Fenster = 5,

    Tür = 6,

    Bodenfliesen = 10,

    Bodenfliese = 11,

    MöbelFest = 20,

    MöbelBeweglich = 21,

    Bahnsteuerung = 50,

    Bahnmodellbau = 100,
}

public enum BplPunktarten
{
    ANFANG = 0,

    /// <summary>
    /// Members after ANFANG are numbered implicitly 1 to 6, so inserting or reordering shifts every
    /// later value.
    /// </summary>
    GERADE,

    RBOGEN,

    LBOGEN,

    RKLOTH,

    LKLOTH,

    KREUZG,
}

/// <summary>Zuordnung der Aktionen in der Bearbeitung(redo, undo)</summary>
public enum BplUndoType
{
    Unknown = 0,

    MethodBase = 1,

    Create = 2,

    CreatedIdList = 3,

    /// <summary>Undo für Trennung von zusammenhängenden Gleisen</summary>
    TrackSplit = 4,

    /// <summary>Undo für Kombination von zusammenhängenden Gleisen</summary>
    TrackCombine = 5,

    Delete = 6,

    InvokeMethod = 7,

    TrackCutOffStart = 90,

    TrackCutOffEnd = 91,

    UndoItemList = 100,
}

public enum BplVerbindungstyp
{
    Gerade = 1,

    Polygon = 2,

    Kreisbogen = 3,
}
