namespace ObriVex.Core
{
    /// <summary>
    /// Selects which success message is shown.
    /// </summary>
    public enum LUMSuccessType
    {
        NameEdit,
        EmailEdit,
        PasswordEdit,
        AddPlasticCard,
        ReplacePlasticCard,
        AssociateCardsWithPlastic,
        AssociateCardsWithoutPlastic
    }
}
