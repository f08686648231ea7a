/*
 * Runs the game's menu system as a page state machine. It holds one reusable instance of every
 * menu page; the active one is tracked in menupage and its id in menupageIndex. SetMenu switches
 * and resets pages, and must run once before Update or Draw, because menupage starts null. Update
 * is called each frame: it polls the active page, then routes Select, Back or X either to another
 * page or to the game's entry points. A bitmask of controllers allowed to drive the menu is
 * swapped in and restored around Pause and MessageBox. Draw and the public DrawSurround/DrawTip
 * helpers build framed panels from corner, edge and fill textures.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
namespace SelteRa
{
public class Menu
{
/// <summary>
/// None serves as a "no change" value: SetMenu returns at once when asked to show it, and passing
/// it as returnMenu leaves the page's existing ReturnMenu untouched. ShowTutorialTips and ShowTips
/// both map to the single menupageShowTips object.
/// </summary>
public enum MenuPages
{
  None,
  Title,
  Main,
  SelectHeli,
  SelectRoom,
  SelectChallenge,
  Controls,
  Options,
  Results,
  Crashed,
  Pause,
  MessageBox,
  ShowTutorialTips,
  ShowTips,
  PressStart,
};
/// <summary>
/// Screen anchors refreshed every Update; referenceMenuSettings sits ColumnOffset pixels right of
/// referenceMenu and is handed to each page's Draw as a second column.
/// </summary>
HUDReference referenceTitle;
HUDReference referenceMenu;
HUDReference referenceMenuSettings;
HUDReference referenceStatusLeft;
HUDReference referenceStatusRight;
MenuPageTitle menupageTitle;
MenuPageMain menupageMain;
MenuPageSelectHeli menupageSelectHeli;
MenuPageSelectRoom menupageSelectRoom;
MenuPageSelectChallenge menupageSelectChallenge;
MenuPageControls menupageControls;
MenuPageOptions menupageOptions;
MenuPageResults menupageResults;
MenuPageCrashed menupageCrashed;
MenuPagePause menupagePause;
MenuPageMessageBox menupageMessageBox;
MenuPageShowTips menupageShowTips;
MenuPagePressStart menupagePressStart;
/// <summary>
/// The active page. It stays null until the first SetMenu, and Update and Draw dereference it
/// without a check.
/// </summary>
MenuPage menupage;
/// <summary>
/// Id of the active page. SetMenu reads it before overwriting it, so the SelectRoom and Options
/// cases can tell which page they came from.
/// </summary>
MenuPages menupageIndex;
MenuStatusbar menustatusbar;
PlayerIndex signInPlayerIndex;
/// <summary>
/// Position in the ShowTips sequence, started at Help1 by SetMenu and advanced by Select in Update.
/// </summary>
MenuPageShowTips.Tips tipIndex;
public HUDReference ReferenceMenu {get{return referenceMenu;}}
public HUDReference ReferenceTitle {get{return referenceTitle;}}
public HUDReference ReferenceStatusLeft {get{return referenceStatusLeft;}}
public HUDReference ReferenceStatusRight {get{return referenceStatusRight;}}
public MenuPageTitle MenuPageTitle {get{return menupageTitle;}}
public MenuPageMain MenuPageMain {get{return menupageMain;}}
public MenuPageSelectHeli MenuPageSelectHeli {get{return menupageSelectHeli;}}
public MenuPageSelectRoom MenuPageSelectRoom {get{return menupageSelectRoom;}}
public MenuPageSelectChallenge MenuPageSelectChallenge {get{return menupageSelectChallenge;}}
public MenuPageControls MenuPageControls {get{return menupageControls;}}
public MenuPageOptions MenuPageOptions {get{return menupageOptions;}}
public MenuPageResults MenuPageResults {get{return menupageResults;}}
public MenuPageCrashed MenuPageCrashed {get{return menupageCrashed;}}
public MenuPageMessageBox MenuPageMessageBox {get{return menupageMessageBox;}}
public MenuPageShowTips MenuPageShowTips {get{return menupageShowTips;}}
public MenuPagePressStart MenuPagePressStart {get{return menupagePressStart;}}
public MenuPages MenuPageIndex {get{return menupageIndex;}}
/// <summary>
/// Setting the signed-in player also narrows playerIndexSet to that player's single bit.
/// </summary>
public PlayerIndex SignInPlayerIndex {get{return signInPlayerIndex;} set{signInPlayerIndex = value; ResetPlayerIndexSet();}}
/// <summary>
/// Bitmask of controllers whose input drives the menu, bit n for PlayerIndex n, so 1 is
/// PlayerIndex.One only and PlayerIndex.Three gives 1&lt;&lt;2 = 4.
/// </summary>
int playerIndexSet = 1;
public int PlayerIndexSet {get{return playerIndexSet;}}
/// <summary>
/// Separate saves for pause and message box let them nest. Pause saves mask A and installs C; a
/// message box opened from pause saves C; closing it restores C, and UnPause then restores A.
/// </summary>
int oldPausePlayerIndexSet = 1;
int oldMessagePlayerIndexSet = 1;
/// <summary>
/// SurroundOffsetX and SurroundOffsetY shift the DrawSurround and DrawTip overloads from the menu
/// reference to the frame's corner.
/// </summary>
public const int ColumnOffset = +260;
public const int SurroundOffsetX = -14;
public const int SurroundOffsetY = -42;
/// <summary>
/// Builds every page once. Later visits reuse the same objects and reset them through SetMenu, so
/// page state persists between visits except for what each Reset clears.
/// </summary>
public Menu()
{
  referenceTitle = new HUDReference(0,0,HUDReference.PointMasks.HUDLeft|HUDReference.PointMasks.HUDTop);
  referenceMenu = new HUDReference(0,-70,HUDReference.PointMasks.HUDCentreX|HUDReference.PointMasks.HUDCentreY);
  referenceMenuSettings = new HUDReference(ColumnOffset,-70,HUDReference.PointMasks.HUDCentreX|HUDReference.PointMasks.HUDCentreY);
  referenceStatusLeft = new HUDReference(-40,-8,HUDReference.PointMasks.HUDLeft|HUDReference.PointMasks.HUDBottom);
  referenceStatusRight = new HUDReference(+40,-8,HUDReference.PointMasks.HUDRight|HUDReference.PointMasks.HUDBottom);
  menupageTitle = new MenuPageTitle();
  menupageMain = new MenuPageMain();
  menupageSelectHeli = new MenuPageSelectHeli();
  menupageSelectRoom = new MenuPageSelectRoom();
  menupageSelectChallenge = new MenuPageSelectChallenge();
  menupageControls = new MenuPageControls();
  menupageOptions = new MenuPageOptions();
  menupageResults = new MenuPageResults();
  menupageCrashed = new MenuPageCrashed();
  menupagePause = new MenuPagePause();
  menupageMessageBox = new MenuPageMessageBox();
  menupageShowTips = new MenuPageShowTips();
  menupagePressStart = new MenuPagePressStart();
  menustatusbar = new MenuStatusbar();
}
public void ResetPlayerIndexSet()
{
  // For example, PlayerIndex.Two (value 1) gives a mask of 2.
  playerIndexSet = 1<<(int)signInPlayerIndex;
}
public void SetPlayerIndexSet(int playerIndexSet)
{
  this.playerIndexSet = playerIndexSet;
}
/// <summary>
/// Clears held input so the press that changed state is not read again by the new page.
/// OptionList.InputHeld is also marked as holding MenuSelect.
/// </summary>
private void DebounceAll()
{
  Program.Game.ActionInput.DebounceAll();
  OptionList.InputHeld = ActionInput.Inputs.MenuSelect;
}
public void Enable()
{
  Program.Game.GameState.FlagMask |= GameState.FlagMasks.GameMenu;
  DebounceAll();
}
public void Disable()
{
  Program.Game.GameState.FlagMask &= ~GameState.FlagMasks.GameMenu;
  DebounceAll();
}
/// <summary>
/// Hands the pause menu to controllerIndexSet only, keeping the previous mask for UnPause. The save
/// must come before the overwrite. Passing None as returnMenu keeps the Pause page's ReturnMenu as
/// it was.
/// </summary>
public void Pause(int controllerIndexSet)
{
  ResourceSounds.PlayMenuSelect();
  oldPausePlayerIndexSet = playerIndexSet;
  playerIndexSet = controllerIndexSet;
  SetMenu(MenuPages.Pause,0,MenuPages.None);
  Enable();
  Program.Game.GameState.FlagMask |= GameState.FlagMasks.Paused;
  Program.Game.GarbageCollect();
}
/// <summary>
/// Ignored unless controllerIndexSet shares a bit with the current mask. For example, if player two
/// paused (mask 2), a request with mask 1 gives 1&amp;2 = 0 and nothing happens.
/// </summary>
public void UnPause(int controllerIndexSet)
{
  if((controllerIndexSet&playerIndexSet)!=0)
  {
    playerIndexSet = oldPausePlayerIndexSet;
    Disable();
    Program.Game.GameState.FlagMask &= ~GameState.FlagMasks.Paused;
    Program.Game.GarbageCollect();
  }
}
/// <summary>
/// The text is set before SetMenu, because SetMenu does not reset the message page. Reference and
/// ActiveOption are set after it, because SetMenu writes ActiveOption = 0, which would overwrite
/// defaultItem.
/// </summary>
public void MessageBox(int controllerIndexSet,MenuPageMessageBox.Texts text,MenuPageMessageBox.References reference,MenuPages returnMenu,MenuPageMessageBox.Items defaultItem)
{
  oldMessagePlayerIndexSet = playerIndexSet;
  playerIndexSet = controllerIndexSet;
  menupageMessageBox.Set(text);
  SetMenu(MenuPages.MessageBox,0,returnMenu);
  menupage.Reference = reference;
  menupage.ActiveOption = (int)defaultItem;
}
/// <summary>
/// Restores only the controller mask. Switching page is left to the caller, and on the paths in
/// Update it happens before UnPause so that UnPause tests the pause-time mask.
/// </summary>
public void MessageBoxClose()
{
  playerIndexSet = oldMessagePlayerIndexSet;
}
/// <summary>
/// activeOption of 0 or more sets the highlighted option; -1 keeps whatever the page's Reset left.
/// Ids not handled by the switch return without touching any state, like None.
/// </summary>
public void SetMenu(MenuPages newpageIndex,int activeOption,MenuPages returnMenu)
{
  if(newpageIndex==MenuPages.None)
    return;
  switch(newpageIndex)
  {
  case MenuPages.Title:
    ResourceSounds.PlayFrontendMusic();
    ResourceSounds.StopAllPlayerSounds();
    // Front-end title and main pages go back to the signed-in player's single controller bit,
    // dropping any mask left by pause or message boxes.
    ResetPlayerIndexSet();
    menupageTitle.Reset(signInPlayerIndex);
    menupage = menupageTitle;
    break;
  case MenuPages.Main:
    ResourceSounds.PlayFrontendMusic();
    ResourceSounds.StopAllPlayerSounds();
    ResetPlayerIndexSet();
    menupageMain.Reset(signInPlayerIndex);
    menupage = menupageMain;
    break;
  case MenuPages.SelectHeli:
    ResourceSounds.PlayFrontendMusic();
    ResourceSounds.StopAllPlayerSounds();
    Program.Game.Slide.Reset();
    menupageSelectHeli.Reset();
    menupage = menupageSelectHeli;
    break;
  case MenuPages.SelectRoom:
    ResourceSounds.PlayFrontendMusic();
    ResourceSounds.StopAllPlayerSounds();
    Program.Game.Slide.Reset();
    // true unless the player is coming back from SelectChallenge. The test works because
    // menupageIndex still holds the previous page here.
    menupageSelectRoom.Reset(menupageIndex!=MenuPages.SelectChallenge);
    menupage = menupageSelectRoom;
    break;
  case MenuPages.SelectChallenge:
    ResourceSounds.PlayFrontendMusic();
    ResourceSounds.StopAllPlayerSounds();
    Program.Game.Slide.Reset();
    // When Reset returns true, the caller's activeOption is overridden and the highlight starts at
    // the first challenge.
    if(menupageSelectChallenge.Reset())
      activeOption = 0;
    menupage = menupageSelectChallenge;
    break;
  case MenuPages.Controls:
    menupageControls.Reset();
    // The Controls page always keeps its own highlight from Reset, whatever the caller passed.
    activeOption = -1;
    menupage = menupageControls;
    break;
  case MenuPages.Options:
    // true when Options is re-entered from Controls.
    menupageOptions.Reset(menupageIndex==MenuPages.Controls);
    menupage = menupageOptions;
    break;
  case MenuPages.Results:
    menupageResults.Reset();
    menupage = menupageResults;
    break;
  case MenuPages.Crashed:
    menupageCrashed.Reset();
    menupage = menupageCrashed;
    break;
  case MenuPages.Pause:
    menupagePause.Reset();
    menupage = menupagePause;
    break;
  case MenuPages.MessageBox:
    // No Reset here: MessageBox() fills the page with Set before calling SetMenu.
    menupage = menupageMessageBox;
    break;
  case MenuPages.ShowTutorialTips:
    menupageShowTips.Reset(true);
    menupage = menupageShowTips;
    break;
  // ShowTips shares the tutorial-tips page but starts a fresh help sequence at Help1. Select in
  // Update then steps it forward.
  case MenuPages.ShowTips:
    menupageShowTips.Reset(false);
    tipIndex = MenuPageShowTips.Tips.Help1;
    menupageShowTips.SetText(tipIndex);
    menupage = menupageShowTips;
    break;
  case MenuPages.PressStart:
    menupagePressStart.Reset();
    menupage = menupagePressStart;
    break;
  default:
    return;
  }
  // Written only after the switch so the cases above can read the page being left.
  menupageIndex = newpageIndex;
  if(activeOption >= 0)
    menupage.ActiveOption = activeOption;
  menupage.WrapOption(0);
  menupage.ResetKeyRepeat(30);
  // Back paths call SetMenu(menupage.ReturnMenu,-1,None), so the target page keeps the link it was
  // given when first entered. For example, Back from SelectRoom reaches SelectHeli, whose
  // ReturnMenu is still Main.
  if(returnMenu!=MenuPages.None)
    menupage.ReturnMenu = returnMenu;
  DebounceAll();
}
/// <summary>
/// Per-frame step: anchors, then the page update with the current controller mask, then one action.
/// Select takes priority over Back, and Back over X. Volumes are written last, each frame.
/// </summary>
public void Update()
{
  GameDetails gameDetails = Program.Game.GameDetails;
  referenceTitle.Update();
  referenceMenu.Update();
  referenceMenuSettings.Update();
  referenceStatusLeft.Update();
  referenceStatusRight.Update();
  OptionList.SoundMasks soundMask = menupage.Update(playerIndexSet);
  menupage.UpdateSelectBack(playerIndexSet);
  // A Move and a Change in the same frame play only the click.
  if((soundMask&OptionList.SoundMasks.Move)!=OptionList.SoundMasks.None)
    ResourceSounds.PlayMenuClick();
  else if((soundMask&OptionList.SoundMasks.Change)!=OptionList.SoundMasks.None)
    ResourceSounds.PlayMenuChange();
  if(menupage.Select)
  {
    // play is set only when a branch actually acted, so a selection that does nothing makes no
    // sound.
    bool play = false;
    switch(menupageIndex)
    {
    // Options 0 to 2 set the game type (Tutorial, Normal, Practice) before helicopter selection, 3
    // opens Options, 4 opens the help tips, and 5 asks to exit, with No highlighted.
    case MenuPages.Main:
      if(menupage.ActiveOption==0)
      {
        gameDetails.GameType = GameDetails.GameTypes.Tutorial;
        SetMenu(MenuPages.SelectHeli,-1,MenuPages.Main);
        play = true;
      }
      else if(menupage.ActiveOption==1)
      {
        gameDetails.GameType = GameDetails.GameTypes.Normal;
        SetMenu(MenuPages.SelectHeli,-1,MenuPages.Main);
        play = true;
      }
      else if(menupage.ActiveOption==2)
      {
        gameDetails.GameType = GameDetails.GameTypes.Practice;
        SetMenu(MenuPages.SelectHeli,-1,MenuPages.Main);
        play = true;
      }
      else if(menupage.ActiveOption==3)
      {
        SetMenu(MenuPages.Options,0,MenuPages.Main);
        play = true;
      }
      else if(menupage.ActiveOption==4)
      {
        SetMenu(MenuPages.ShowTips,0,MenuPages.Main);
        play = true;
      }
      else if(menupage.ActiveOption==5)
      {
        MessageBox(playerIndexSet,MenuPageMessageBox.Texts.Exit,MenuPageMessageBox.References.Exit,MenuPages.Main,MenuPageMessageBox.Items.No);
        play = true;
      }
      break;
    case MenuPages.SelectHeli:
      // An option flagged Grey or GreyHighlight cannot be chosen; the locked sound plays instead.
      if((menupage.Options[menupage.ActiveOption].FlagMask&(Option.FlagMasks.Grey|Option.FlagMasks.GreyHighlight))==Option.FlagMasks.None)
      {
        gameDetails.HelicopterIndex = Helper.Limit(menupage.ActiveOption,0,3);
        // Tutorial skips room and challenge selection: it fixes room 0, challenge 0 and the first
        // tutorial tip, then starts the game straight away.
        if(gameDetails.GameType==GameDetails.GameTypes.Tutorial)
        {
          gameDetails.RoomIndex = 0;
          gameDetails.TutorialTip = MenuPageShowTips.Tips.Tutorial1;
          gameDetails.ChallengeIndex = 0;
          Program.Game.EntryStartGame();
          Disable();
        }
        else
          SetMenu(MenuPages.SelectRoom,-1,MenuPages.SelectHeli);
        play = true;
      }
      else
        ResourceSounds.PlayMenuLocked();
      break;
    case MenuPages.SelectRoom:
      if((menupage.Options[menupage.ActiveOption].FlagMask&(Option.FlagMasks.Grey|Option.FlagMasks.GreyHighlight))==Option.FlagMasks.None)
      {
        gameDetails.RoomIndex = Helper.Limit(menupage.ActiveOption,0,4);
        gameDetails.TutorialTip = MenuPageShowTips.Tips.Tutorial1;
        // Any type other than Normal starts here with a fixed challenge, 2 for rooms 1 and 3 and 0
        // otherwise. Normal goes on to pick a challenge.
        if(gameDetails.GameType!=GameDetails.GameTypes.Normal)
        {
          if(gameDetails.RoomIndex==1||gameDetails.RoomIndex==3)
            gameDetails.ChallengeIndex = 2;
          else
            gameDetails.ChallengeIndex = 0;
          Program.Game.EntryStartGame();
          Disable();
          play = true;
        }
        else
        {
          SetMenu(MenuPages.SelectChallenge,-1,MenuPages.SelectRoom);
          play = true;
        }
      }
      else
        ResourceSounds.PlayMenuLocked();
      break;
    case MenuPages.SelectChallenge:
      if((menupage.Options[menupage.ActiveOption].FlagMask&(Option.FlagMasks.Grey|Option.FlagMasks.GreyHighlight))==Option.FlagMasks.None)
      {
        // The upper bound is the room's challenge count minus one; a room with 3 challenges gives
        // bounds 0 to 2.
        gameDetails.ChallengeIndex = Helper.Limit(menupage.ActiveOption,0,(Program.Game.Rooms[gameDetails.RoomIndex].Challenges.Length)-1);
        Program.Game.EntryStartGame();
        Disable();
        play = true;
      }
      else
        ResourceSounds.PlayMenuLocked();
      break;
    case MenuPages.Controls:
      // Applies the highlighted control configuration and returns to whichever page opened
      // Controls.
      menupageControls.SetConfiguration(menupage.ActiveOption);
      SetMenu(menupage.ReturnMenu,-1,MenuPages.None);
      play = true;
      break;
    case MenuPages.Options:
      // Option 2 opens Controls and option 3 saves. The back sound plays only when Save returns
      // true; selecting any other option does nothing here.
      if(menupage.ActiveOption==2)
      {
        SetMenu(MenuPages.Controls,-1,MenuPages.Options);
        play = true;
      }
      else if(menupage.ActiveOption==3&&menupageOptions.Save())
        ResourceSounds.PlayMenuBack();
      break;
    case MenuPages.Results:
      // Continuing waits until the results page reports CanContinue. Select returns to challenge
      // selection in front-end mode, while Back on this page retries the level.
      if(menupageResults.CanContinue())
      {
        Program.Game.GameState.Mode = GameState.Modes.Frontend;
        SetMenu(MenuPages.SelectChallenge,-1,MenuPages.None);
        play = true;
      }
      break;
    case MenuPages.Crashed:
      // Normal returns to challenge selection and Practice to the main menu. Select does nothing
      // for other game types, but Back still resets the crashed level.
      if(gameDetails.GameType==GameDetails.GameTypes.Normal)
      {
        Program.Game.GameState.Mode = GameState.Modes.Frontend;
        SetMenu(MenuPages.SelectChallenge,-1,MenuPages.None);
        play = true;
      }
      else if(gameDetails.GameType==GameDetails.GameTypes.Practice)
      {
        Program.Game.GameState.Mode = GameState.Modes.Frontend;
        SetMenu(MenuPages.Main,-1,MenuPages.None);
        play = true;
      }
      break;
    case MenuPages.Pause:
      // Option 0 resumes. Options 1 to 4 and 7 ask for confirmation in a message box that defaults
      // to No and returns to Pause. Option 5 opens Options and option 6 opens the help tips.
      if(menupage.ActiveOption==0)
      {
        UnPause(playerIndexSet);
        play = true;
      }
      else if(menupage.ActiveOption==1)
      {
        MessageBox(playerIndexSet,MenuPageMessageBox.Texts.RestartChallenge,MenuPageMessageBox.References.RestartChallenge,MenuPages.Pause,MenuPageMessageBox.Items.No);
        play = true;
      }
      else if(menupage.ActiveOption==2)
      {
        MessageBox(playerIndexSet,MenuPageMessageBox.Texts.SelectNewChallenge,MenuPageMessageBox.References.SelectNewChallenge,MenuPages.Pause,MenuPageMessageBox.Items.No);
        play = true;
      }
      else if(menupage.ActiveOption==3)
      {
        MessageBox(playerIndexSet,MenuPageMessageBox.Texts.SelectRoom,MenuPageMessageBox.References.SelectRoom,MenuPages.Pause,MenuPageMessageBox.Items.No);
        play = true;
      }
      else if(menupage.ActiveOption==4)
      {
        MessageBox(playerIndexSet,MenuPageMessageBox.Texts.SelectHelicopter,MenuPageMessageBox.References.SelectHelicopter,MenuPages.Pause,MenuPageMessageBox.Items.No);
        play = true;
      }
      else if(menupage.ActiveOption==5)
      {
        SetMenu(MenuPages.Options,0,MenuPages.Pause);
        play = true;
      }
      else if(menupage.ActiveOption==6)
      {
        SetMenu(MenuPages.ShowTips,-1,MenuPages.Pause);
        play = true;
      }
      else if(menupage.ActiveOption==7)
      {
        MessageBox(playerIndexSet,MenuPageMessageBox.Texts.MainMenu,MenuPageMessageBox.References.MainMenu,MenuPages.Pause,MenuPageMessageBox.Items.No);
        play = true;
      }
      break;
    case MenuPages.MessageBox:
      // Option 0 confirms the action named by Reference, and option 1 returns to ReturnMenu for
      // any reference. Each confirm path closes the box before UnPause so the pause-time mask is
      // tested and the pre-pause mask comes back; the Exit path does not unpause.
      if(menupage.ActiveOption==0)
        switch(menupage.Reference)
        {
        case MenuPageMessageBox.References.MainMenu:
          MessageBoxClose();
          UnPause(playerIndexSet);
          Program.Game.EntryFrontEnd();
          play = true;
          break;
        case MenuPageMessageBox.References.RestartChallenge:
          MessageBoxClose();
          UnPause(playerIndexSet);
          Program.Game.ResetLevel(GameMain.LevelResets.Retry);
          play = true;
          break;
        case MenuPageMessageBox.References.SelectNewChallenge:
          MessageBoxClose();
          UnPause(playerIndexSet);
          Program.Game.EntrySelectNewChallenge();
          play = true;
          break;
        case MenuPageMessageBox.References.SelectRoom:
          MessageBoxClose();
          UnPause(playerIndexSet);
          Program.Game.EntrySelectRoom();
          play = true;
          break;
        case MenuPageMessageBox.References.SelectHelicopter:
          MessageBoxClose();
          UnPause(playerIndexSet);
          Program.Game.EntrySelectHelicopter();
          play = true;
          break;
        case MenuPageMessageBox.References.Exit:
          MessageBoxClose();
          Program.Game.ExitApplication();
          play = true;
          break;
        }
      else if(menupage.ActiveOption==1)
        switch(menupage.Reference)
        {
        default:
          MessageBoxClose();
          SetMenu(menupage.ReturnMenu,-1,MenuPages.None);
          play = true;
          break;
        }
      break;
    // Select leaves the menu and hands control to NextTip.
    case MenuPages.ShowTutorialTips:
      Disable();
      Program.Game.NextTip();
      play = true;
      break;
    case MenuPages.ShowTips:
      // Each Select shows the next tip. After Help3 it jumps to Stars, skipping any values between
      // them, and MovingTargets ends the sequence and returns to the page that opened it.
      if(tipIndex==MenuPageShowTips.Tips.MovingTargets)
        SetMenu(menupage.ReturnMenu,-1,MenuPages.None);
      else
      {
        if(tipIndex==MenuPageShowTips.Tips.Help3)
          tipIndex = MenuPageShowTips.Tips.Stars;
        else
          tipIndex += 1;
        menupageShowTips.SetText(tipIndex);
      }
      play = true;
      break;
    }
    if(play)
      ResourceSounds.PlayMenuSelect();
  }
  else if(menupage.Back)
  {
    bool play = false;
    switch(menupageIndex)
    {
    case MenuPages.Main:
      Program.Game.EntryTitleScreen();
      play = true;
      break;
    case MenuPages.Options:
      // Back on Options saves; the sound plays only when Save returns true, and no page change is
      // made here.
      if(menupageOptions.Save())
        play = true;
      break;
    case MenuPages.Results:
      if(menupageResults.CanContinue())
      {
        Program.Game.ResetLevel(GameMain.LevelResets.Retry);
        Disable();
        play = true;
      }
      break;
    case MenuPages.Crashed:
      Program.Game.ResetLevel(GameMain.LevelResets.Crashed);
      Disable();
      play = true;
      break;
    case MenuPages.ShowTutorialTips:
      // Back steps the tutorial back one tip from Tutorial7 (26) on, where the page shows the Back
      // icon. It subtracts 2 because NextTip is expected to move forward one again.
      if(Program.Game.GameDetails.GameType==GameDetails.GameTypes.Tutorial&&
         (int)Program.Game.GameDetails.TutorialTip>=26)
      {
        Program.Game.GameDetails.TutorialTip -= 2;
        Disable();
        Program.Game.NextTip();
        play = true;
      }
      break;
    // These pages simply go back to their stored ReturnMenu. Pause is not listed, so Back on the
    // pause menu does nothing here.
    case MenuPages.SelectHeli:
    case MenuPages.SelectRoom:
    case MenuPages.SelectChallenge:
    case MenuPages.Controls:
    case MenuPages.ShowTips:
      SetMenu(menupage.ReturnMenu,-1,MenuPages.None);
      play = true;
      break;
    case MenuPages.MessageBox:
      MessageBoxClose();
      SetMenu(menupage.ReturnMenu,-1,MenuPages.None);
      play = true;
      break;
    }
    // Any page missing from the switch above leaves play false, so Back there is silent.
    if(play)
      ResourceSounds.PlayMenuBack();
  }
  else if(menupage.X)
  {
    bool play = false;
    // X acts only while the page shows the BuyGame icon and SaveLoad allows showing the
    // marketplace for the signed-in player.
    if((menupage.IconMask&MenuStatusbar.IconMasks.BuyGame)!=MenuStatusbar.IconMasks.None)
    {
      if(Program.Game.SaveLoad.CanShowBuyGame(signInPlayerIndex))
      {
        Program.Game.SaveLoad.ShowMarketplace(signInPlayerIndex);
        play = true;
      }
    }
    if(play)
      ResourceSounds.PlayMenuSelect();
  }
  // Options 0 and 1 hold volumes in tenths; a VarInt of 7 gives 0.7f.
  Program.Game.ResourceSounds.MasterMusicVolume = menupageOptions.Options[0].VarInt/10.0f;
  Program.Game.ResourceSounds.MasterSoundEffectVolume = menupageOptions.Options[1].VarInt/10.0f;
}
/// <summary>
/// The title bar is drawn only when the page has a Name. Its width is the text length plus the
/// title anchor's X plus 100. The status bar is skipped when the page shows no icons.
/// </summary>
public void Draw()
{
  if(menupage.Name!=null)
  {
    Font fontTitle = Program.Game.Fonts.FontTitle;
    DrawTitleBackground(fontTitle.Length(menupage.Name)+referenceTitle.Offset.X+100);
    fontTitle.DrawString(Program.Game.SpriteBatch,menupage.Name,new Point(0,-16),referenceTitle);
  }
  menupage.Draw(referenceMenu,referenceMenuSettings);
  if(menupage.IconMask!=MenuStatusbar.IconMasks.None)
    menustatusbar.Draw(menupage.IconMask,referenceStatusLeft,referenceStatusRight);
}
/// <summary>
/// A three-part bar along the top of the screen: the left piece is stretched to width, the middle
/// piece is drawn at its own size, and the right piece stretches to the screen edge. For example,
/// width 400, a 64-wide middle and a 1280-wide display put the right piece at 464, 816 wide.
/// </summary>
void DrawTitleBackground(int width)
{
  SpriteBatch spriteBatch = Program.Game.SpriteBatch;
  Texture2D texLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TitleLeft);
  Texture2D texMiddle = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TitleMiddle);
  Texture2D texRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TitleRight);
  int x = 0;
  int y = 0;
  spriteBatch.Draw(texLeft,new Rectangle(0,y,x+width,texLeft.Height),Color.White);
  spriteBatch.Draw(texMiddle,new Vector2(x+width,y),Color.White);
  x += width+texMiddle.Width;
  spriteBatch.Draw(texRight,new Rectangle(x,y,Program.Game.DisplayDetails.Width-x,texRight.Height),Color.White);
  Texture2D texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.GradientTop);
  // The top gradient is centred horizontally and drawn at half alpha.
  spriteBatch.Draw(texGradient,new Vector2((Program.Game.DisplayDetails.Width-texGradient.Width)/2,0),new Color(1.0f,1.0f,1.0f,0.5f));
}
/// <summary>
/// Flags combine: ThickBottom swaps the bottom edge and adds a Select prompt, and OutlineBox adds a
/// grey backing and inner lines. Default is OutlineBox alone.
/// </summary>
[Flags]
public enum SurroundMasks
{
  None = 0,
  ThickBottom = 1,
  OutlineBox = 2,
  Default = OutlineBox,
}
/// <summary>
/// width and height are the interior size. The frame is shifted up and left by half a corner, so
/// the interior starts at x+x1/2. Fills are drawn first, 10 px larger on every side, so the edges
/// drawn afterwards cover their borders.
/// </summary>
public void DrawSurround(int x,int y,int width,int height,ResourceTextures.Assets gradientAsset,SurroundMasks surroundMask)
{
  SpriteBatch spriteBatch = Program.Game.SpriteBatch;
  Texture2D texTopLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundTopLeft);
  Texture2D texTopRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundTopRight);
  Texture2D texBottomLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundBottomLeft);
  Texture2D texBottomRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundBottomRight);
  Texture2D texThickBottomLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundThickBottomLeft);
  Texture2D texThickBottomRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundThickBottomRight);
  Texture2D texLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundLeft);
  Texture2D texRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundRight);
  Texture2D texTop = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundTop);
  Texture2D texBottom = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundBottom);
  Texture2D texThickBottom = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundThickBottom);
  Texture2D texGradient;
  int x1 = texTopLeft.Width;
  int y1 = texTopLeft.Height;
  int y2 = 0;
  x -= x1/2;
  y -= y1/2;
  if((surroundMask&SurroundMasks.OutlineBox)!=SurroundMasks.None)
  {
    texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundGrey);
    // width-(-20) is width+20, which covers the 10 px overhang on both sides.
    spriteBatch.Draw(texGradient,new Rectangle(x+x1-10,y+y1-10,width-(-20),height-(-20)),Color.White);
    texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundGradient);
    spriteBatch.Draw(texGradient,new Rectangle(x+x1+2,y+y1+2,width-4,height-4),Color.White);
  }
  else
  {
    texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.SurroundGradient);
    spriteBatch.Draw(texGradient,new Rectangle(x+x1-10,y+y1-10,width-(-20),height-(-20)),Color.White);
  }
  spriteBatch.Draw(texTopLeft,new Vector2(x,y),Color.White);
  spriteBatch.Draw(texTop,new Rectangle(x+x1,y,width,texTop.Height),Color.White);
  spriteBatch.Draw(texTopRight,new Vector2(x+x1+width,y),Color.White);
  spriteBatch.Draw(texLeft,new Rectangle(x,y+y1,texLeft.Width,height),Color.White);
  spriteBatch.Draw(texRight,new Rectangle(x+x1+width+2,y+y1,texRight.Width,height),Color.White);
  // y2 records the frame's bottom edge for either bottom style, so the optional gradient below can
  // sit against it.
  if((surroundMask&SurroundMasks.ThickBottom)!=SurroundMasks.None)
  {
    spriteBatch.Draw(texThickBottomLeft,new Vector2(x,y+y1+height),Color.White);
    spriteBatch.Draw(texThickBottom,new Rectangle(x+x1,y+y1+height+5,width,texThickBottom.Height),Color.White);
    spriteBatch.Draw(texThickBottomRight,new Vector2(x+x1+width,y+y1+height),Color.White);
    y2 = y+y1+height+texThickBottomRight.Height;
    Font fontStatus = Program.Game.Fonts.FontStatus;
    string str = "Select";
    int strWidth = fontStatus.Length(str);
    // The prompt is right-aligned: the text starts 56 px after the button, so its right edge is
    // x+x1+width-strWidth-62+56+strWidth, which is x+x1+width-6.
    Point p = new Point(x+x1+width-strWidth-62,y+y1+height+10);
    MenuStatusbar.DrawButton(MenuStatusbar.Buttons.A,p,Color.White);
    fontStatus.DrawString(spriteBatch,str,new Point(p.X+56,p.Y+7));
  }
  else
  {
    spriteBatch.Draw(texBottomLeft,new Vector2(x,y+y1+height),Color.White);
    spriteBatch.Draw(texBottom,new Rectangle(x+x1,y+y1+height+1,width,texBottom.Height),Color.White);
    spriteBatch.Draw(texBottomRight,new Vector2(x+x1+width,y+y1+height),Color.White);
    y2 = y+y1+height+texBottomRight.Height;
  }
  if((surroundMask&SurroundMasks.OutlineBox)!=SurroundMasks.None)
  {
    // The outline lines sit 2 px inside the interior, matching the inset gradient fill drawn
    // first.
    texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.DialogHoriz);
    spriteBatch.Draw(texGradient,new Rectangle(x+x1+2,y+y1+2,width-4,texGradient.Height),Color.White);
    spriteBatch.Draw(texGradient,new Rectangle(x+x1+2,y+y1+2+height-4-2,width-4,texGradient.Height),Color.White);
    texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.DialogVertLeft);
    spriteBatch.Draw(texGradient,new Rectangle(x+x1+2,y+y1+2,texGradient.Width,height-4),Color.White);
    texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.DialogVertRight);
    spriteBatch.Draw(texGradient,new Rectangle(x+x1+2+width-4-2,y+y1+2,texGradient.Width,height-4),Color.White);
  }
  // The optional gradient is placed 14 px from the frame's left and its bottom 14 px above y2.
  if(gradientAsset!=ResourceTextures.Assets.None)
  {
    texGradient = Program.Game.ResourceTextures.GetTexture(gradientAsset);
    spriteBatch.Draw(texGradient,new Vector2(x+8+6,y2-texGradient.Height-14),Color.White);
  }
}
/// <summary>
/// Places a frame for a list of count rows, 36 px each plus 55 px of fixed padding, centred on the
/// reference; for example, count 4 gives height 199. The frame starts SurroundOffsetX left of the
/// reference minus half the width, and SurroundOffsetY above it.
/// </summary>
public void DrawSurround(HUDReference referenceMenu,int width,int count,ResourceTextures.Assets gradientAsset,SurroundMasks surroundMask)
{
  int height = (count*36)+(5+26+10+7+7);
  DrawSurround(referenceMenu.Offset.X+SurroundOffsetX-(width/2),referenceMenu.Offset.Y+SurroundOffsetY,width,height,gradientAsset,surroundMask);
}
/// <summary>
/// Same corner-and-edge layout as DrawSurround, with tip textures, a white fill and no outline or
/// thick-bottom options.
/// </summary>
public void DrawTip(int x,int y,int width,int height)
{
  SpriteBatch spriteBatch = Program.Game.SpriteBatch;
  Texture2D texTopLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipTopLeft);
  Texture2D texTopRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipTopRight);
  Texture2D texBottomLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipBottomLeft);
  Texture2D texBottomRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipBottomRight);
  Texture2D texLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipLeft);
  Texture2D texRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipRight);
  Texture2D texTop = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipTop);
  Texture2D texBottom = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.TipBottom);
  Texture2D texGradient;
  int x1 = texTopLeft.Width;
  int y1 = texTopLeft.Height;
  x -= x1/2;
  y -= y1/2;
  texGradient = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.White);
  spriteBatch.Draw(texGradient,new Rectangle(x+x1-10,y+y1-10,width-(-20),height-(-20)),Color.White);
  spriteBatch.Draw(texTopLeft,new Vector2(x,y),Color.White);
  spriteBatch.Draw(texTop,new Rectangle(x+x1,y,width,texTop.Height),Color.White);
  spriteBatch.Draw(texTopRight,new Vector2(x+x1+width,y),Color.White);
  spriteBatch.Draw(texLeft,new Rectangle(x,y+y1,texLeft.Width,height),Color.White);
  spriteBatch.Draw(texRight,new Rectangle(x+x1+width+2,y+y1,texRight.Width,height),Color.White);
  spriteBatch.Draw(texBottomLeft,new Vector2(x,y+y1+height),Color.White);
  spriteBatch.Draw(texBottom,new Rectangle(x+x1,y+y1+height+1,width,texBottom.Height),Color.White);
  spriteBatch.Draw(texBottomRight,new Vector2(x+x1+width,y+y1+height),Color.White);
}
/// <summary>
/// Rows are 29 px here plus the same 55 px of padding; count 3 gives height 142.
/// </summary>
public void DrawTip(HUDReference referenceMenu,int width,int count)
{
  int height = (count*29)+(5+26+10+7+7);
  DrawTip(referenceMenu.Offset.X+SurroundOffsetX-(width/2),referenceMenu.Offset.Y+SurroundOffsetY,width,height);
}
}
}
