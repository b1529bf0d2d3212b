/*
 * Slides every player's bet chip into the pot with an animation, then resets chip amounts and home
 * points, and turns quick-bet presets into amounts for the bet bar. CollectAllChipsToPot picks one
 * target from the number of keys in sidePotArray and moves all ten chip views there over 500 ms.
 * After 600 ms it writes totals from sidePotArray and ObjMainPot into the pot views.
 * OnCompleteCollectAllChipsToPot schedules SetPlayerChipAmountZero and SetDeafultChipLocation 1000
 * ms later, and SetDeafultChipLocation rotates PlayerPositionArray so each chip's home point
 * follows the local seat. OnRaiseButtonClick and OnPotBetButtonClick each build a text amount and
 * pass it to BetBar.SetbetBarValues.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.GameTables;
using MisaZa.Views.GameTables.SubViews;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables
{
    public partial class GameTable : ContentPage
    {
        #region Methods
        /// <summary>
        /// Awaits the pot label update but not the slide animations, which run on their own.
        /// IsPlayerChipsVisible is cleared only after the labels are written. Any failure,
        /// including a thread with no synchronization context for
        /// FromCurrentSynchronizationContext, is logged and not rethrown to the caller.
        /// </summary>
        private async Task CollectAllChipsToPot()
        {
            try
            {
                // Sound errors are swallowed here, so a failed sound never stops the chips from
                // moving.
                try
                {
                    // This return leaves the whole method, not only the inner try, so nothing is
                    // animated or updated once IsReleaseMemory is set.
                    if (IsReleaseMemory) { return; }
                    // The sound plays only when IsPlayerChipsVisible is true; the chips are
                    // animated either way.
                    if (objGameTablesViewModel.IsPlayerChipsVisible)
                    {
                        PlayGameTableSound("POT");
                    }
                }
                catch (Exception ex) { }

                // All ten chips share this single target point.
                PlayerChipCoOrdinates PotChipSlideCoordinateValue = new PlayerChipCoOrdinates();
                // The key count minus one picks the highest-numbered side pot view: 2 keys give
                // case 1 and SidePot1, and 10 keys give SidePot9. With 0 or 1 key (case -1 or 0),
                // or with more than 10 keys, the default sends the chips to MainPot.
                switch (sidePotArray.Keys.Count - 1)
                {
                    case 1:
                        PotChipSlideCoordinateValue.X = SidePot1.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot1.TranslationY;
                        break;
                    case 2:
                        PotChipSlideCoordinateValue.X = SidePot2.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot2.TranslationY;
                        break;
                    case 3:
                        PotChipSlideCoordinateValue.X = SidePot3.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot3.TranslationY;
                        break;
                    case 4:
                        PotChipSlideCoordinateValue.X = SidePot4.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot4.TranslationY;
                        break;
                    case 5:
                        PotChipSlideCoordinateValue.X = SidePot5.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot5.TranslationY;
                        break;
                    case 6:
                        PotChipSlideCoordinateValue.X = SidePot6.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot6.TranslationY;
                        break;
                    case 7:
                        PotChipSlideCoordinateValue.X = SidePot7.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot7.TranslationY;
                        break;
                    case 8:
                        PotChipSlideCoordinateValue.X = SidePot8.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot8.TranslationY;
                        break;
                    case 9:
                        PotChipSlideCoordinateValue.X = SidePot9.TranslationX;
                        PotChipSlideCoordinateValue.Y = SidePot9.TranslationY;
                        break;
                    default:
                        PotChipSlideCoordinateValue.X = MainPot.TranslationX;
                        PotChipSlideCoordinateValue.Y = MainPot.TranslationY;
                        break;
                }

                // Each chip gets separate X and Y animations, named per chip and axis. A later
                // call with the same name on the same chip replaces the running one instead of
                // stacking. 16 ms is the frame interval and 500 ms the length.
                PlayerChip1.Animate("PlayerChip1X", new Animation(v => PlayerChip1.TranslationX = v, PlayerChip1.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut, null);
                // Only the Y animation's finished callback zeroes the chip's value, so the amount
                // disappears as the chip lands. The callback ignores its cancelled flag, so an
                // aborted slide also zeroes the value.
                PlayerChip1.Animate("PlayerChip1Y", new Animation(v => PlayerChip1.TranslationY = v, PlayerChip1.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip1.PlayerChipValue = 0; });

                // Chips 2 to 10 repeat the same pair of animations. None of them checks the chip's
                // value or seat before moving it.
                PlayerChip2.Animate("PlayerChip2X", new Animation(v => PlayerChip2.TranslationX = v, PlayerChip2.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip2.Animate("PlayerChip2Y", new Animation(v => PlayerChip2.TranslationY = v, PlayerChip2.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip2.PlayerChipValue = 0; });

                PlayerChip3.Animate("PlayerChip3X", new Animation(v => PlayerChip3.TranslationX = v, PlayerChip3.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip3.Animate("PlayerChip3Y", new Animation(v => PlayerChip3.TranslationY = v, PlayerChip3.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip3.PlayerChipValue = 0; });

                PlayerChip4.Animate("PlayerChip4X", new Animation(v => PlayerChip4.TranslationX = v, PlayerChip4.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip4.Animate("PlayerChip4Y", new Animation(v => PlayerChip4.TranslationY = v, PlayerChip4.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip4.PlayerChipValue = 0; });

                PlayerChip5.Animate("PlayerChip5X", new Animation(v => PlayerChip5.TranslationX = v, PlayerChip5.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip5.Animate("PlayerChip5Y", new Animation(v => PlayerChip5.TranslationY = v, PlayerChip5.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip5.PlayerChipValue = 0; });

                PlayerChip6.Animate("PlayerChip6X", new Animation(v => PlayerChip6.TranslationX = v, PlayerChip6.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip6.Animate("PlayerChip6Y", new Animation(v => PlayerChip6.TranslationY = v, PlayerChip6.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip6.PlayerChipValue = 0; });

                PlayerChip7.Animate("PlayerChip7X", new Animation(v => PlayerChip7.TranslationX = v, PlayerChip7.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip7.Animate("PlayerChip7Y", new Animation(v => PlayerChip7.TranslationY = v, PlayerChip7.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip7.PlayerChipValue = 0; });

                PlayerChip8.Animate("PlayerChip8X", new Animation(v => PlayerChip8.TranslationX = v, PlayerChip8.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip8.Animate("PlayerChip8Y", new Animation(v => PlayerChip8.TranslationY = v, PlayerChip8.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip8.PlayerChipValue = 0; });

                PlayerChip9.Animate("PlayerChip9X", new Animation(v => PlayerChip9.TranslationX = v, PlayerChip9.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip9.Animate("PlayerChip9Y", new Animation(v => PlayerChip9.TranslationY = v, PlayerChip9.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip9.PlayerChipValue = 0; });

                PlayerChip10.Animate("PlayerChip10X", new Animation(v => PlayerChip10.TranslationX = v, PlayerChip10.TranslationX, PotChipSlideCoordinateValue.X), 16, 500, Easing.CubicOut);
                PlayerChip10.Animate("PlayerChip10Y", new Animation(v => PlayerChip10.TranslationY = v, PlayerChip10.TranslationY, PotChipSlideCoordinateValue.Y), 16, 500, Easing.CubicOut, (v, x) => { PlayerChip10.PlayerChipValue = 0; });

                // The 600 ms wait is longer than the 500 ms slide. The pot labels update only
                // after the chips have arrived, so amounts don't jump before the animation ends.
                // The update runs on the main thread, which this method is called on.
                await Task.Delay(600).ContinueWith(t =>
                {
                    // A view is written only when its key is present, so pots with no key keep
                    // whatever value they showed before.
                    if (sidePotArray.Keys.Count > 0)
                    {
                        // Key 0 does not read its dictionary value; the main pot total comes from
                        // ObjMainPot.
                        if (sidePotArray.ContainsKey(0)) { MainPot.PlayerChipValue = ObjMainPot; };
                        if (sidePotArray.ContainsKey(1)) { SidePot1.PlayerChipValue = sidePotArray[1]; };
                        if (sidePotArray.ContainsKey(2)) { SidePot2.PlayerChipValue = sidePotArray[2]; };
                        if (sidePotArray.ContainsKey(3)) { SidePot3.PlayerChipValue = sidePotArray[3]; };
                        if (sidePotArray.ContainsKey(4)) { SidePot4.PlayerChipValue = sidePotArray[4]; };
                        if (sidePotArray.ContainsKey(5)) { SidePot5.PlayerChipValue = sidePotArray[5]; };
                        if (sidePotArray.ContainsKey(6)) { SidePot6.PlayerChipValue = sidePotArray[6]; };
                        if (sidePotArray.ContainsKey(7)) { SidePot7.PlayerChipValue = sidePotArray[7]; };
                        if (sidePotArray.ContainsKey(8)) { SidePot8.PlayerChipValue = sidePotArray[8]; };
                        if (sidePotArray.ContainsKey(9)) { SidePot9.PlayerChipValue = sidePotArray[9]; };
                    }
                    else
                    {
                        // With an empty dictionary only the main pot is refreshed.
                        MainPot.PlayerChipValue = ObjMainPot;
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
                // Runs only after the awaited continuation has finished. If that continuation
                // throws, await rethrows into the outer catch and the flag stays true.
                objGameTablesViewModel.IsPlayerChipsVisible = false;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the awaiting caller sees a completed task.
                ModCommon.TraceLog("Error GameTable - CollectAllChipsToPot " + String.Concat(ex.Message) + ex.StackTrace);
            }
        }
        /// <summary>
        /// Takes the arguments of an animation finished callback (final value, cancelled flag) but
        /// ignores both and only schedules the two resets. The try covers only the scheduling; each
        /// reset method logs its own errors.
        /// </summary>
        private void OnCompleteCollectAllChipsToPot(double finalValue, bool cancelled)
        {
            try
            {
                // Both resets wait 1000 ms, longer than the slide, so chips are neither zeroed nor
                // moved back mid-flight. They are separate continuations, so their relative order
                // is not fixed; both run on the main thread, which this is called on.
                Task.Delay(1000).ContinueWith(t =>
                {
                    SetPlayerChipAmountZero();
                }, TaskScheduler.FromCurrentSynchronizationContext());

                Task.Delay(1000).ContinueWith(t =>
                {
                    SetDeafultChipLocation();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable - OnCompleteCollectAllChipsToPot " + String.Concat(ex.Message) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears the amount shown on all ten chip views. It does not move them, and calling it
        /// again has no further effect.
        /// </summary>
        private void SetPlayerChipAmountZero()
        {
            try
            {
                PlayerChip1.PlayerChipValue = 0;
                PlayerChip2.PlayerChipValue = 0;
                PlayerChip3.PlayerChipValue = 0;
                PlayerChip4.PlayerChipValue = 0;
                PlayerChip5.PlayerChipValue = 0;
                PlayerChip6.PlayerChipValue = 0;
                PlayerChip7.PlayerChipValue = 0;
                PlayerChip8.PlayerChipValue = 0;
                PlayerChip9.PlayerChipValue = 0;
                PlayerChip10.PlayerChipValue = 0;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerChipAmountZero " + String.Concat(ex.Message) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recomputes each chip's default home point by rotating the seat list so the local
        /// player's seat lines up with the first slot. It sets only DefaultX and DefaultY and does
        /// not move any chip itself.
        /// </summary>
        private void SetDeafultChipLocation()
        {
            try
            {
                // Cnt walks the list from its start and supplies the coordinate key. Index starts
                // at the local seat's entry and supplies which chip is set.
                int Cnt = 0;

                // A negative MySeatNo starts at entry 0, which means no rotation. A non-negative
                // seat that is not in the list makes IndexOf return -1, so the first lookup fails
                // into the catch before any default is set.
                int index = (objGameTablesViewModel.MySeatNo < 0) ? 0 : PlayerPositionArray.IndexOf(objGameTablesViewModel.MySeatNo);

                var position = PlayerPositionArray.IndexOf(objGameTablesViewModel.MySeatNo);
                // Example: PlayerPositionArray [3, 4, 5, 1, 2] with MySeatNo 5 gives index 2. Pass
                // 0 gives chip 5 the coordinate for key 3, pass 1 gives chip 1 key 4, and pass 2
                // gives chip 2 key 5. Then index wraps to 0, and chips 3 and 4 get keys 1 and 2.
                for (int i = 0; i < PlayerPositionArray.Count; i++)
                {
                    // The coordinate is looked up by the seat value stored at Cnt, not by Cnt
                    // itself, so PlayerChipCoordinate needs an entry for every seat value in the
                    // list.
                    position = PlayerPositionArray[Cnt];
                    // A seat value outside 1 to 10 matches no case, so that pass sets nothing but
                    // still advances both counters.
                    switch (PlayerPositionArray[index])
                    {
                        case 1:
                            PlayerChip1.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip1.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 2:
                            PlayerChip2.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip2.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 3:
                            PlayerChip3.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip3.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 4:
                            PlayerChip4.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip4.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 5:
                            PlayerChip5.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip5.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 6:
                            PlayerChip6.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip6.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 7:
                            PlayerChip7.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip7.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 8:
                            PlayerChip8.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip8.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 9:
                            PlayerChip9.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip9.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                        case 10:
                            PlayerChip10.DefaultX = PlayerChipCoordinate[position].X;
                            PlayerChip10.DefaultY = PlayerChipCoordinate[position].Y;
                            break;
                    }
                    Cnt++;
                    index++;
                    // Wrapping keeps index in range, so with a valid start every entry is used as
                    // a chip exactly once over Count passes.
                    if (index >= PlayerPositionArray.Count)
                    {
                        index = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetDeafultChipLocation " + String.Concat(ex.Message) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the bet bar to btnRaiseValue plus the big blind times the multiplier in ActionType,
        /// which runs from 2X to 6X in steps of 0.1. Example: btnRaiseValue 40, BigBlind 20 and
        /// "2.5X" give 40 + 50, so "90" is sent. An unmatched ActionType leaves "0", and that is
        /// still sent to the bar.
        /// </summary>
        public void OnRaiseButtonClick(string ActionType, double Actionvalue)
        {
            try
            {
                var BetbarminValue = TempArryForBetbarchange[5];
                var BetbarMidVlaue = "0";
                if (ActionType == "2X")
                {
                    // Multiplication binds before addition, so only the big blind is scaled. The
                    // big blind is turned into a string and parsed back with the current culture,
                    // and the sum is formatted the same way for the bar.
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2).ToString();
                }
                else if (ActionType == "2.1X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.1).ToString();
                }
                else if (ActionType == "2.2X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.2).ToString();
                }
                else if (ActionType == "2.3X")
                {
                    // The extra parentheses here give the same result as the other branches.
                    BetbarMidVlaue = (btnRaiseValue + (double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.3)).ToString();
                }
                else if (ActionType == "2.4X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.4).ToString();
                }
                else if (ActionType == "2.5X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.5).ToString();
                }
                else if (ActionType == "2.6X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.6).ToString();
                }
                else if (ActionType == "2.7X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.7).ToString();
                }
                else if (ActionType == "2.8X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.8).ToString();
                }
                else if (ActionType == "2.9X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 2.9).ToString();
                }
                else if (ActionType == "3X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3).ToString();
                }
                else if (ActionType == "3.1X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.1).ToString();
                }
                else if (ActionType == "3.2X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.2).ToString();
                }
                else if (ActionType == "3.3X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.3).ToString();
                }
                else if (ActionType == "3.4X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.4).ToString();
                }
                else if (ActionType == "3.5X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.5).ToString();
                }
                else if (ActionType == "3.6X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.6).ToString();
                }
                else if (ActionType == "3.7X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.7).ToString();
                }
                else if (ActionType == "3.8X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.8).ToString();
                }
                else if (ActionType == "3.9X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 3.9).ToString();
                }
                else if (ActionType == "4X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4).ToString();
                }
                else if (ActionType == "4.1X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.1).ToString();
                }
                else if (ActionType == "4.2X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.2).ToString();
                }
                else if (ActionType == "4.3X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.3).ToString();
                }
                else if (ActionType == "4.4X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.4).ToString();
                }
                else if (ActionType == "4.5X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.5).ToString();
                }
                else if (ActionType == "4.6X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.6).ToString();
                }
                else if (ActionType == "4.7X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.7).ToString();
                }
                else if (ActionType == "4.8X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.8).ToString();
                }
                else if (ActionType == "4.9X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 4.9).ToString();
                }
                else if (ActionType == "5X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5).ToString();
                }
                else if (ActionType == "5.1X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.1).ToString();
                }
                else if (ActionType == "5.2X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.2).ToString();
                }
                else if (ActionType == "5.3X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.3).ToString();
                }
                else if (ActionType == "5.4X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.4).ToString();
                }
                else if (ActionType == "5.5X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.5).ToString();
                }
                else if (ActionType == "5.6X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.6).ToString();
                }
                else if (ActionType == "5.7X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.7).ToString();
                }
                else if (ActionType == "5.8X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.8).ToString();
                }
                else if (ActionType == "5.9X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 5.9).ToString();
                }
                else if (ActionType == "6X")
                {
                    BetbarMidVlaue = (btnRaiseValue + double.Parse(Convert.ToString(objGameTablesViewModel.BigBlind)) * 6).ToString();
                }
                // If any parse above throws, this call is skipped and the error is only logged.
                BetBar.SetbetBarValues(BetbarMidVlaue);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnRaiseButtonClick " + String.Concat(ex.Message) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the bet bar to a fraction of the number stored at TempArryForBetbarchange[6].
        /// Example: with "300", "1/2" gives 150 and "3/4" gives 225. "Pot" passes the string
        /// through as is, and an unmatched ActionType sends "0".
        /// </summary>
        public void OnPotBetButtonClick(string ActionType, double Actionvalue)
        {
            try
            {
                // Entry 6 is the base for every preset. It is read before any branch, so a list
                // that is too short fails even for an unmatched ActionType.
                var BetbarmaxValue = TempArryForBetbarchange[6];
                var BetbarMidVlaue = "0";
                if (ActionType == "1/5")
                {
                    // Each fraction preset parses the stored text with the current culture, so it
                    // must be a number in that culture's format.
                    BetbarMidVlaue = (double.Parse(BetbarmaxValue) / 5).ToString();
                }
                else if (ActionType == "1/4")
                {
                    BetbarMidVlaue = (double.Parse(BetbarmaxValue) / 4).ToString();
                }
                else if (ActionType == "1/3")
                {
                    BetbarMidVlaue = (double.Parse(BetbarmaxValue) / 3).ToString();
                }
                else if (ActionType == "2/5")
                {
                    // The fifths, and three quarters below, are written as decimal factors; they
                    // give the same share as dividing.
                    BetbarMidVlaue = (0.4 * double.Parse(BetbarmaxValue)).ToString();
                }
                else if (ActionType == "1/2")
                {
                    BetbarMidVlaue = (double.Parse(BetbarmaxValue) / 2).ToString();
                }
                else if (ActionType == "3/5")
                {
                    BetbarMidVlaue = (0.6 * double.Parse(BetbarmaxValue)).ToString();
                }
                else if (ActionType == "2/3")
                {
                    // 2.0 / 3.0 is floating-point division. Integer 2 / 3 would give 0 and always
                    // send a zero bet.
                    BetbarMidVlaue = ((2.0 / 3.0) * double.Parse(BetbarmaxValue)).ToString();
                }
                else if (ActionType == "3/4")
                {
                    BetbarMidVlaue = (0.75 * double.Parse(BetbarmaxValue)).ToString();
                }
                else if (ActionType == "4/5")
                {
                    BetbarMidVlaue = (0.8 * double.Parse(BetbarmaxValue)).ToString();
                }
                else if (ActionType == "Pot")
                {
                    // No parsing happens here, so the stored text reaches the bar unchanged,
                    // whatever its formatting.
                    BetbarMidVlaue = BetbarmaxValue.ToString();
                }
                // The bar clamps the amount into the legal range and reports it, which sets BetActionvalue.
                BetBar.SetbetBarValues(BetbarMidVlaue);
            }
            catch (Exception ex)
            {
                // A non-numeric entry at index 6 makes any fraction preset throw here, and the bar
                // keeps its previous value.
                ModCommon.TraceLog("Error OnPotBetButtonClick " + String.Concat(ex.Message) + ex.StackTrace);
            }
        }
        #endregion
    }
}
