/*
 * Declares the contracts that hand in-app purchases from the ads SDK to the app. In the custom
 * flow, the app receives an ICustomInAppPurchase, makes the product available itself and reports
 * one PurchaseResolutionType through RecordResolution. In the default flow, the app is given
 * IInAppPurchaseResult objects, can vet them through IsValidPurchase and an Android public key,
 * and confirms them with FinishPurchase. Both purchase views expose only a product identifier
 * string.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Indicates a product the user chose to purchase through the
    /// GMA SDK validation process.  You can record the developer's
    /// chosen resolution for for the purchase by calling the RecordResolution
    /// method.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the SKU of this in-app purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Records how the developer handled the purchase.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Classes implementing this interface will be able to process in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Process a custom in-app purchase.  If the developer has specifed
        /// an ICustomInAppPurchaseProcessor, they must call RecordResolution
        /// to indicate the disposition of the in-app purchase.  If
        /// RecordResolution is not called, the in-app purchase will not finish
        /// and will come up again on the next application launch.
        /// </summary>
        /// <param name="purchase">Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Classes implementing this interface will be able to handle completed
    /// in-app purchases, if needed.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Process a completed in-app purchase.
        /// If the developer has specified an `IDefaultInAppPurchaseProcessor`,
        /// they must call FinishPurchase on the `IInAppPurchaseResult`,
        /// otherwise, acknowledgement of the response from the Google Play
        /// Store must be done manually.
        /// </summary>
        /// <param name="result">The result of the completed in-app purchase</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether an in-app purchase is valid (i.e. has a valid
        /// signature).
        /// </summary>
        /// <param name="sku">A string identifying the in-app purchase product.
        /// This value is only used in the Android (Google Play Store) platform and will be ignored
        /// if specifed on the iOS (iTunes AppStore) platform.</param>
        /// <returns><c>true</c> if this is a valid in-app purchase; otherwise,
        /// <c>false</c>.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the key used to verify in-app purchases on the Android
        /// (Google Play Store) platform.
        /// This value is only used in the Android (Google Play Store)
        /// platform and should be provided as such.  If this returns
        /// null, it will be ignored.
        /// </summary>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// Indicates the result of an in-app purchase that has completed.
    /// Only products indicated in GoogleMobileAdsClientFactory.ReportedInAppProducts
    /// will be reported, all other in-app purchases will be acknowledged
    /// by the GMA SDK.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product's identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase - tells the Google Play Store to stop
        /// sending the notification so long as the purchase is valid.
        /// </summary>
        void FinishPurchase();
    }

    /// <summary>
    /// Describes how the developer's application handled a custom in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is the first member and so has the value zero, which is also what
        /// default(PurchaseResolutionType) and an unassigned field of this type hold.
        /// </summary>
        Failure,            /// The purchase could not be resolved.
        /// <summary>
        /// Members take consecutive values in declaration order, so Success is 1 and inserting a
        /// new member above an existing one renumbers everything after it.
        /// </summary>
        Success,            /// The product the user wanted is now available.
        Cancelled,          /// The user cancelled the purchase.
        /// <summary>
        /// InvalidProduct is 3, the highest value of the enum.
        /// </summary>
        InvalidProduct      /// The product is not available.
    }
}
