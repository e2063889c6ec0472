/// <summary>
/// The outcome of a server request. Two results are equal when they are of the same kind, whatever
/// their ErrorCode, so a copy of Success with a code still counts as Success.
/// </summary>
public class DownloadResult
{
    private enum Kind
    {
        Success,
        Failure,
        TimeOut,
        CouldNotConnect,
        UpdateTheApp,
        ServerRunningOldVersion,
        NotEnoughCurrency
    }

    private readonly Kind _kind;

    /// <summary>
    /// The server's own error number, or a negative code set by the client; 0 when there is none.
    /// </summary>
    public int ErrorCode { get; set; }

    // Each access gives a new object, so setting ErrorCode on one never changes another.
    public static DownloadResult Success { get { return new DownloadResult(Kind.Success); } }
    public static DownloadResult Failure { get { return new DownloadResult(Kind.Failure); } }
    public static DownloadResult TimeOut { get { return new DownloadResult(Kind.TimeOut); } }
    public static DownloadResult CouldNotConnect { get { return new DownloadResult(Kind.CouldNotConnect); } }
    public static DownloadResult UpdateTheApp { get { return new DownloadResult(Kind.UpdateTheApp); } }
    public static DownloadResult ServerRunningOldVersion { get { return new DownloadResult(Kind.ServerRunningOldVersion); } }
    public static DownloadResult NotEnoughCurrency { get { return new DownloadResult(Kind.NotEnoughCurrency); } }

    private DownloadResult(Kind kind)
    {
        _kind = kind;
    }

    public DownloadResult(DownloadResult other)
    {
        _kind = other._kind;
        ErrorCode = other.ErrorCode;
    }

    public static bool operator ==(DownloadResult a, DownloadResult b)
    {
        if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
        {
            return ReferenceEquals(a, b);
        }
        return a._kind == b._kind;
    }

    public static bool operator !=(DownloadResult a, DownloadResult b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return this == obj as DownloadResult;
    }

    public override int GetHashCode()
    {
        return (int)_kind;
    }

    public override string ToString()
    {
        return _kind.ToString();
    }
}
