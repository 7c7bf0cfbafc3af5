/*
 * Copies a pending agent into a view model and works out a display name to suggest for it from the
 * agent's system-information text.
 */
using RalteVex.FAS.SatelliteAgents.Database;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class AwaitingAgentVm
{
    public AwaitingAgentVm()
    {
    }

    public AwaitingAgentVm(AwaitingAgent x)
    {
        Mac = x.Mac;
        Guid = x.Guid;
        LastConnectedDate = x.LastConnectedDate;
        Online = x.Online;
        SystemInformation = x.SystemInformation;
        SuggestedDisplayName = GetSuggestedDisplayName(x);
        DeviceType = x.DeviceType;
        SoftwareVersion = x.SoftwareVersion;
    }

    public bool Online { get; set; }

    public string DeviceType { get; set; }

    /// <summary>
    /// Tries three sources in order: the text before the first "|", then the MachineName value,
    /// then the agent's Guid. For example, "PC-01 | Win10" gives "PC-01". A null SystemInformation
    /// is treated as empty text and falls through to the Guid.
    /// </summary>
    private string GetSuggestedDisplayName(AwaitingAgent awaitingAgent)
    {
        string sysInfo = awaitingAgent.SystemInformation ?? string.Empty;

        // Pierwszy element rozdzielony "|"
        if (sysInfo.Split("|").Count() > 1)
        {
            return sysInfo.Split("|")[0].Trim();
        }

        // Inaczej szukamy "|" od początku
        int idx = sysInfo.IndexOf('|');
        if (idx > 0)
        {
            return sysInfo.Substring(0, idx).Trim();
        }

        // Próba wyciągnięcia nazwy maszyny
        Match m = Regex.Match(sysInfo, @"MachineName:\s*([^;]+)");
        if (m.Success)
        {
            return m.Groups[1].Value.Trim();
        }

        return awaitingAgent.Guid.ToString();
    }

    public string SystemInformation { get; set; }
    public DateTime LastConnectedDate { get; set; }
    public Guid Guid { get; set; }
    public string Mac { get; set; }
    public string SuggestedDisplayName { get; set; }
    public string SoftwareVersion { get; set; }
}
