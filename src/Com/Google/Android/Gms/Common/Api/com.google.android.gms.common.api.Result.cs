/*
 * Declares the common result contract: every API result exposes its Status through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api {

  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
  public interface Result {

    global::Com.Google.Android.Gms.Common.Api.Status getStatus();
  }
}
