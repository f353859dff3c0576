/*
 * Callback type receiving a multiplayer invitation and whether to auto-accept it.
 */
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
