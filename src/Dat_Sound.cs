/// <summary>
/// Names of the clips the inventory scripts play. A value is an index into Dat_Sounds.AudioSFX or
/// AudioMusic, so these must follow the order of those tables.
/// </summary>
public class Dat_Sound
{
    public enum sfx { Rames, Echelle, Barre, PorteBarre, Hache1, Hache2, LianesHache, Serrure, Serrure2, Ampoule, Pelle, RadioBattery, RadioAntenne, Inventaire_Open, Inventaire_Close, Note };

    /// <summary>
    /// 0 means no music to the scripts, so the building B music keeps its own index.
    /// </summary>
    public enum music { BatimentB = 21 };
}
