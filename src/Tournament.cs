using System;
using System.Collections.Generic;

/// <summary>
/// The weekly tournament the player takes part in: number Count, ending at EndDate, with its
/// players; you is the player's own entry. The server's form is the DTO
/// Seltalio.Titan.Service.DTO.Common.Tournament.
/// </summary>
public class Tournament
{
    public TournamenPlayer you = new TournamenPlayer();
    public List<TournamenPlayer> Players = new List<TournamenPlayer>();
    public DateTime EndDate = DateTime.MaxValue;
    public int Count = 1;
}
