// Stand-in for the game server's protocol handling: POST /proto, CryptoType.NONE.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameServerStandIn
{
    using ProtoBuf;
    using ProtoBuf.Meta;
    using ProtoNet;
    using ProtoDefine.GameProtocol;

    /// <summary>
    /// Marks a static method that answers one protocol: S2C_X Name(Seed seed, C2S_X req). Any
    /// file of this project may add such methods; a pair without one is answered with an empty
    /// response. A method that returns null refuses the request: the response is an error of
    /// ParameterError.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AnswerAttribute : Attribute
    {
        public readonly Protocol protocol;

        public AnswerAttribute(Protocol protocol)
        {
            this.protocol = protocol;
        }
    }

    public static class ProtoAnswer
    {
        static Dictionary<int, MethodInfo> _answers;

        static MethodInfo FindAnswer(int protocol)
        {
            if (_answers == null)
            {
                _answers = new Dictionary<int, MethodInfo>();
                foreach (Type type in typeof(ProtoAnswer).Assembly.GetTypes())
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var answer = method.GetCustomAttribute<AnswerAttribute>();
                        if (answer != null)
                            _answers.Add((int)answer.protocol, method);
                    }
            }
            MethodInfo found;
            _answers.TryGetValue(protocol, out found);
            return found;
        }

        /// <summary>
        /// Reads one request packet and builds the response packet: the paired S2C message for
        /// its id, or an error of BadRequest for a packet or an id it does not know.
        /// </summary>
        public static byte[] Answer(Seed seed, byte[] packet)
        {
            ProtoResponse response = new ProtoResponse();
            response.SetCryptoType(CryptoType.NONE);
            PacketStream payload = null;

            using (ProtoRequest request = ProtoRequest.Builder.Parse(new PacketStream(packet, false), null))
            {
                ProtocolRegister.Entry entry = request != null ? ProtocolRegister.Find(request.protocol) : null;
                if (entry == null)
                {
                    response.error = (short)ProtoResult.BadRequest;
                    if (request != null)
                        response.protocol = request.protocol;
                }
                else
                {
                    response.protocol = request.protocol;
                    object req = RuntimeTypeModel.Default.DeserializeWithLengthPrefix(request.GetObjectStream(), null, entry.requestType, PrefixStyle.Fixed32, 0)
                        ?? Activator.CreateInstance(entry.requestType);

                    MethodInfo answer = FindAnswer(request.protocol);
                    object res;
                    lock (seed)
                        res = answer != null ? answer.Invoke(null, new object[] { seed, req }) : Activator.CreateInstance(entry.responseType);

                    if (res == null)
                    {
                        response.error = (short)ProtoResult.ParameterError;
                    }
                    else
                    {
                        payload = new PacketStream(0);
                        RuntimeTypeModel.Default.SerializeWithLengthPrefix(payload, res, entry.responseType, PrefixStyle.Fixed32, 0);
                    }
                }
            }

            using (response)
            {
                ProtoResponse.Builder.Build(response, payload, null);
                return response.content.ToArray();
            }
        }
    }
}
