/// <summary>
/// District template shared by its instances. A production of -1 means the district yields nothing,
/// and a dweller limit of -1 means it has no cap.
/// </summary>
public class DistrictEntity {
    public string codename;
    public string districtName;
    public int baseGoodsProduction = -1;
    public int baseFoodProduction = -1;

    public int dwellerLimit = -1;

    public bool isHospital;
    public bool isPolice;

    public DistrictEntity(string codename, string districtName) {
        this.codename = codename;
        this.districtName = districtName;
    }

    public bool HasDwellerLimit { get { return dwellerLimit > 0; } }
}
