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
        // The card-adding screens' names: a plastic card held is replaced, else one is added.
        AssociateCardsWithPlastic = ReplacePlasticCard,
        AssociateCardsWithoutPlastic = AddPlasticCard
    }
}
