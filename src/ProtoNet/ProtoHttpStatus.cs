/*
 * Maps an HTTP status code to a ProtoResult through the ProtoHttpStatusCode enum; any code without
 * a matching case becomes BadRequest.
 */
namespace ProtoNet {
    public class ProtoHttpStatus {
        public static ProtoResult ConvertStatus(int httpStatusCode) {
            switch ((ProtoHttpStatusCode)httpStatusCode) {
            case ProtoHttpStatusCode.Success: return ProtoResult.Success;
            case ProtoHttpStatusCode.SessionExpired: return ProtoResult.SessionExpired;
            case ProtoHttpStatusCode.SessionError: return ProtoResult.SessionError;
            case ProtoHttpStatusCode.RequestTimeout: return ProtoResult.RequestTimeout;
            case ProtoHttpStatusCode.ServerError: return ProtoResult.ServerError;
            default: return ProtoResult.BadRequest;
            }
        }
    }
}
