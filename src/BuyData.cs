/// <summary>
/// Pairs a store product id with the rotation count it grants.
/// </summary>
[System.Serializable]
public class BuyData {
    public string id_Payment = string.Empty;
    public int bayRotation;
}
