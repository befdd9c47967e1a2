namespace Com.Google.Android.Gms.Common.Api {
  /// <summary>
  /// A result callback is an instance that can receive the result of an API
  /// request once it is available.
  /// See also <see cref="com.google.android.gms.common.api.PendingResult"/>.
  /// </summary>
  /// <remarks>
  /// <para>A result callback is an instance that can receive the result of an API
  /// request once it is available.
  /// See also <see cref="com.google.android.gms.common.api.PendingResult"/>.</para>
  /// </remarks>
  /// <java-name>
  /// com/google/android/gms/common/api/ResultCallback
  /// </java-name>
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
  public interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result {

    /// <java-name>
    /// onResult
    /// </java-name>
    void onResult(R arg_Result_1);
  }
}
