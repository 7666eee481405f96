/// <summary>
/// Describes a successful purchase of the product with the given id.
/// </summary>
public delegate void PurchaseSuccsessHandler(string productId);
