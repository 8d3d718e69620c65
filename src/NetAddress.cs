/*
 * Turns "host:port" strings into address entries and keeps the ones whose host resolves to an IP
 * address. NetAddressInfo.ParseAddressInfo splits a single entry, and ResolvedIPAddress checks the
 * host. NetAddressList.Init runs both on each comma-separated entry and keeps only those that
 * pass. Callers then pick an entry by first position, at random, or by a shard key. Entries store
 * the host text as given, not the resolved address, and every pick reads the same list that Init
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public partial class NetAddressInfo
{
    public String address;
    public int port;

    public NetAddressInfo() { }

    /// <summary>
    /// Used only when the system-resolver path returns null. A single result is returned as-is,
    /// even if it is a wildcard address. When there are several, the first one that is neither
    /// IPAddress.Any nor IPv6Any and is IPv4 or IPv6 is chosen.
    /// </summary>
    private static IPAddress ManagedDNSResolvedIPAddress(string serverNameOrURL)
    {
        IPAddress[] hostAddresses = Dns.GetHostAddresses(serverNameOrURL);
        if (hostAddresses != null && hostAddresses.Length > 0)
        {
            if (hostAddresses.Length == 1)
            {
                return(hostAddresses[0]);
            }
            // Skips wildcard entries and families other than InterNetwork and InterNetworkV6. If
            // nothing qualifies, the method falls through to null.
            foreach (IPAddress address in hostAddresses)
            {
                if (!((address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any)) || ((address.AddressFamily != AddressFamily.InterNetwork) && (address.AddressFamily != AddressFamily.InterNetworkV6))))
                {
                    return address;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Resolves through the system resolver; the first IPv4 address, or IPv6 where the system
    /// supports it, else null.
    /// </summary>
    private static IPAddress NativeDNSResolvedIPAddress(string serverNameOrURL)
    {
        bool supportsIPv6 = IsSupportsIPv6();
        // A resolution failure here throws rather than returning null. The exception goes to the
        // catch in ResolvedIPAddress, so the managed fallback does not run in that case.
        foreach (IPAddress address in Dns.GetHostEntry(serverNameOrURL).AddressList)
        {
            if (address.AddressFamily == AddressFamily.InterNetwork ||
                (supportsIPv6 && address.AddressFamily == AddressFamily.InterNetworkV6))
            {
                return address;
            }
        }
        return null;
    }

    public override string ToString()
    {
        return string.Format("{0}:{1}", address, port);
    }
    public static bool IsSupportsIPv6()
    {
        try
        {
            return Socket.OSSupportsIPv6;
        }
        catch (Exception)
        {
        }
        return false;
    }
    /// <summary>
    /// Returns null for empty input, a missing or leading colon, an empty host, or a port that does
    /// not parse as an int. Example: "example:8080" gives address "example" and port 8080.
    /// </summary>
    public static NetAddressInfo ParseAddressInfo(string address)
    {
        if (string.IsNullOrEmpty(address))
            return null;

        // The split is at the last colon, so IPv6 text keeps its inner colons in the host. For
        // example, "::1:80" gives host "::1" and port 80.
        int endIndex = address.LastIndexOf(':');
        if (endIndex <= 0 || endIndex >= address.Length)
        {
            return null;
        }
        string host = address.Substring(0, endIndex).Trim();
        if (string.IsNullOrEmpty(host))
        {
            return (null);
        }

        int port;
        string temp = address.Substring(endIndex + 1);
        // The port text is not trimmed, but int.TryParse with its default style accepts
        // surrounding whitespace, so "h: 80" still parses.
        if (!int.TryParse(temp, out port))
        {
            return (null);
        }

        return new NetAddressInfo { address = host, port = port };
    }
    public static IPAddress ResolvedIPAddress(string serverNameOrURL)
    {
        if (string.IsNullOrEmpty(serverNameOrURL))
            return null;
        try
        {
            IPAddress address = null;
            // A literal IP string is returned directly, without any DNS lookup.
            if (IPAddress.TryParse(serverNameOrURL, out address))
            {
                return address;
            }
            // The system resolver is tried first. The managed lookup runs only when that resolver
            // finds no IPv4 address, and no IPv6 address where supported.
            address = NativeDNSResolvedIPAddress(serverNameOrURL);
            if (address == null)
                address = ManagedDNSResolvedIPAddress(serverNameOrURL);
            return address;
        }
        catch (Exception ex)
        {
            // Any exception from parsing or either resolver is logged, and the method returns
            // null.
            Debug.Log("ResolvedIPAddress error:" + ex);
        }
        return (null);
    }
}

/// <summary>
/// Holds the entries that passed parsing and resolution in Init. The list is rebuilt from scratch
/// on each Init call.
/// </summary>
public class NetAddressList
{
    List<NetAddressInfo> _address = new List<NetAddressInfo>();
    public NetAddressList() { }

    /// <summary>
    /// Returns the live internal list, not a copy, so changes made by the caller change what the
    /// pick methods return.
    /// </summary>
    public List<NetAddressInfo> GetAddressList()
    {
        return _address;
    }

    public NetAddressInfo GetAddressFirst()
    {
        if (_address.Count <= 0)
            return null;

        return _address[0];
    }

    public NetAddressInfo GetAddressRandom()
    {
        if (_address.Count <= 0)
            return null;

        // Random.Next() is never negative, so the remainder is always a valid index from 0 to
        // Count-1.
        int rnd = new System.Random().Next() % _address.Count;
        return _address[rnd];
    }

    public NetAddressInfo GetAddressShard(ulong shardKey)
    {
        if (_address.Count <= 0)
            return null;

        // Only the low 16 bits of the key are used. Example: key 0x10003 masks to 3, and with 2
        // entries 3 % 2 picks index 1.
        int idx = (int)(shardKey & 0xffff) % _address.Count;
        return _address[idx];
    }

    /// <summary>
    /// Each entry is resolved synchronously, so this call waits on DNS. It returns false when the
    /// input is empty or no entry survives, leaving the list empty in both cases.
    /// </summary>
    public bool Init(string addressList)
    {
        _address.Clear();

        if (string.IsNullOrEmpty(addressList))
            return false;

        string[] strList = addressList.Split(new char[] { ',' });
        foreach (string str in strList)
        {
            NetAddressInfo info = NetAddressInfo.ParseAddressInfo(str);
            // Resolution only decides whether the entry is kept. The stored entry still holds the
            // host text, not the resolved address.
            if (info != null && NetAddressInfo.ResolvedIPAddress(info.address) != null)
                _address.Add(info);
        }

        if (_address.Count <= 0)
            return false;

        return true;
    }
}
