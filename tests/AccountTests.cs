/*
 * Drives the game's account screens (login by mobile or email, sign-up with its terms, referral
 * entry, OTP password reset, login help, profile and home menu) by text commands, and checks
 * popups, PlayerPrefs and the records in the shared Game.Server.Store. Add seeds a player straight
 * into the store. LogIn and Register walk the screens up to home or a filled sign-up form. Pop
 * reads the message a command raises. Phone numbers are fixed per test, so seeding a number again
 * replaces that player. Tests that change shared store values restore them in a finally block.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Account and home jobs, mobile numbers 91000000xx.</summary>
public class AccountTests
{
    static void Add(string phone, string password = "pw")
    {
        lock (Game.Server.Store)
            Game.Server.Store.Players["USER" + phone] = new LudoServer.Player
            {
                Id = "USER" + phone, Name = "P" + phone, Phone = phone, Email = phone + "@example.com",
                ReferCode = "RF" + phone, Password = password, Bonus = 5, Special = 20, Win = 30
            };
    }

    /// <summary>
    /// Logs in by mobile number and returns once home ("prize_open") is built and has run a frame.
    /// </summary>
    static void LogIn(string phone, string password = "pw")
    {
        Game.Start();
        Game.UntilScene("login");
        Game.Run("type mobile " + phone);
        Game.Run("type password " + password);
        Game.Run("click login loginadd");
        At("prize_open");
    }

    // the scene is built and its Starts have run
    static void At(string scene) { Game.UntilScene(scene); Runner.Frame(); }

    // closes the scene's popup (its script's cross_pop), runs the command, returns the popup's text
    static string Pop(string command)
    {
        // Split(' ')[1] is the script name, so "click login loginadd" first runs "click login
        // cross_pop". Hiding any earlier popup matters: otherwise the wait below could end at once
        // and return stale text.
        Game.Run("click " + command.Split(' ')[1] + " cross_pop");
        Game.Run(command);
        Game.Until(() => Game.Active("pop"));
        return Game.Text("pop_text");
    }

    /// <summary>
    /// Reads an InputField's own text rather than a label, for checking what a field holds after
    /// the scene reloads it.
    /// </summary>
    static string Input(string obj) { return Runner.FindAny(obj).GetComponent<InputField>().text; }

    /// <summary>
    /// Leaves the form filled but not submitted, so each test drives registeradd and the terms
    /// popup itself.
    /// </summary>
    static void Register(string phone)
    {
        Game.Start();
        Game.UntilScene("login");
        Game.Run("click login sign_up");
        Game.UntilScene("resgister");
        Game.Until(() => !Game.Active("loading"));
        // The name, password and confirmation all start as "pw", so the form passes the match
        // check until a test retypes one.
        foreach (string field in new[] { "nametxt", "password", "confirm_password" }) Game.Run("type " + field + " pw");
        Game.Run("type mobile " + phone);
    }

    /// <summary>
    /// Both login scenes type into a field named mobile; the email case puts Add's derived address
    /// there.
    /// </summary>
    [Theory]
    [InlineData("login", "loginadd", "9100000010", "Check Mobile Number And Password")]
    [InlineData("email_login", "loginemail", "9100000010@example.com", "Check Email And Password")]
    public void LogInByMobileOrEmail(string scene, string method, string id, string refused)
    {
        Add("9100000010");
        Game.Start(scene);
        Game.Run("type mobile " + id);
        // No password has been typed yet, so the empty field gives the required-fields message.
        Assert.Equal("All Fields are Required", Pop("click login " + method));
        Game.Run("type password wrong");
        Assert.Equal(refused, Pop("click login " + method));
        Game.Run("type password pw");
        Game.Run("click login " + method);
        Game.UntilScene("prize_open");
        // These expected values come from Add: Name "P" + phone and Special 20.
        Assert.Equal("P9100000010", PlayerPrefs.GetString("player_name"));
        Assert.Equal("20", PlayerPrefs.GetString("player_special_coin"));
    }

    [Fact]
    public void RegisterChecksFieldsAndTermsThenGoesToReferral()
    {
        // Seeds 9100000010 first so that registering the same number later hits the already-exists
        // refusal.
        Add("9100000010");
        Register("9100000010");
        // A type command with no text empties the field.
        Game.Run("type nametxt");
        Assert.Equal("All Fields are Required", Pop("click register registeradd"));
        Game.Run("type nametxt Asha");
        Game.Run("type confirm_password other");
        Assert.Equal("Password not Match", Pop("click register registeradd"));
        Game.Run("type confirm_password pw");
        Game.Run("click register registeradd");
        Assert.True(Game.Active("tc"));
        // Rejecting the terms is expected to report Quit, not to return to the form.
        Game.Run("click register reject");
        Assert.Contains("Quit", Runner.Reports);
        // Accepting the terms with a taken number gives the refusal. The test then changes the
        // number, submits again and accepts.
        Assert.Equal("Mobile Number Already Exist", Pop("click register accept"));
        Game.Run("type mobile 9100000020");
        Game.Run("click register registeradd");
        Game.Run("click register accept");
        Game.UntilScene("reffer_entry");
        // The stored password is the "pw" Register typed.
        Assert.Equal("pw", Game.Server.Store.ByPhone("9100000020").Password);
    }

    [Fact]
    public void ReferralCodeMustBeAnotherPlayers()
    {
        Add("9100000010");
        Register("9100000030");
        Game.Run("click register registeradd");
        Game.Run("click register accept");
        Game.UntilScene("reffer_entry");
        Assert.Equal("Enter Referral Code", Pop("click reffer_entry done"));
        // A registered player's code is "RF" + phone (CoinTests checks this on the refer screen),
        // so this is the player's own code and is refused.
        Game.Run("type code RF9100000030");
        Assert.Equal("Referral Code Invalid", Pop("click reffer_entry done"));
        Game.Run("type code RF9100000010");
        Game.Run("click reffer_entry done");
        Game.UntilScene("prize_open");
        // UsedCode keeps the accepted code, which belongs to the player Add seeded.
        Assert.Equal("RF9100000010", Game.Server.Store.ByPhone("9100000030").UsedCode);
    }

    [Fact]
    public void ResetPasswordByOtpFromTheSms()
    {
        Add("9100000040", "old");
        Game.Start("login");
        Game.Run("click login otp");
        Game.UntilScene("reset_password");
        // 9100000049 is never seeded, so the lookup fails.
        Game.Run("type mobile 9100000049");
        Assert.Equal("Mobile Number not Found", Pop("click otp send_otp"));
        Game.Run("type mobile 9100000040");
        Game.Run("click otp send_otp");
        Game.Until(() => Game.Active("otp_in"));
        // Takes the latest SMS addressed to this number; the code is the six characters after
        // "is-".
        string sms = Game.Server.Store.Sms.Last(l => l.Contains("to 9100000040"));
        string code = sms.Substring(sms.IndexOf("is-") + 3, 6);
        // A leading "1" makes a seven-digit wrong code, which should show invalid_otp.
        Game.Run("type otp_input 1" + code);
        Game.Run("click otp done_btn");
        Assert.True(Game.Active("invalid_otp"));
        Game.Run("type otp_input " + code);
        Game.Run("click otp done_btn");
        Game.Run("type new_password new");
        Game.Run("type confirm_password new");
        Game.Run("click otp chng_pass");
        Game.Until(() => Game.Active("confirm"));
        Game.Run("click otp close");
        Game.UntilScene("login");
        Game.Run("type mobile 9100000040");
        Game.Run("type password old");
        // After the reset the old password no longer logs in.
        Assert.Equal("Check Mobile Number And Password", Pop("click login loginadd"));
        Game.Run("type password new");
        Game.Run("click login loginadd");
        Game.UntilScene("prize_open");
    }

    [Fact]
    public void HelpMessageNeedsMobileOrEmail()
    {
        Game.Start("login");
        Game.Run("click login login_help");
        Game.UntilScene("help_login");
        Game.Run("click login_help issue6");
        Game.Run("type msg No coins after my match");
        // The message alone is refused until a mobile number or email is given.
        Assert.Equal("Enter Mobile or Email", Pop("click login_help Submit"));
        Game.Run("type mobile 9100000050");
        Assert.Equal("Your Message Submit Successfully", Pop("click login_help Submit"));
        // From "login" marks a message sent from the login help screen.
        Assert.Contains(Game.Server.Store.Messages, m => m.Phone == "9100000050" && m.Text == "No coins after my match" && m.From == "login");
    }

    [Fact]
    public void ProfileShowsAndSavesNameAndEmail()
    {
        Add("9100000060");
        // This write is not under the lock that Add takes.
        Game.Server.Store.Players["USER9100000060"].Email = "";
        LogIn("9100000060");
        Game.Run("click prize_script player");
        At("user");
        Assert.Equal("USER9100000060|9100000060|RF9100000060", Game.Text("id") + "|" + Game.Text("number") + "|" + Game.Text("code"));
        Game.Run("type nameim");
        Assert.Equal("All Fields are Required", Pop("click user save"));
        Game.Run("type nameim Mira");
        // After a save with no email, the stored email must stay empty, not take the placeholder
        // text.
        Game.Run("click user save");   // no email yet: the field's "Email (None)" is not one
        Game.UntilScene("prize_open");
        Assert.Equal("", Game.Server.Store.Players["USER9100000060"].Email);
        Game.Run("click prize_script player");
        At("user");
        Game.Run("type email mira@example.com");
        Game.Run("click user save");
        Game.UntilScene("prize_open");
        // Logging in again reloads the profile from the server, so the final check reads saved
        // values, not leftovers on screen.
        LogIn("9100000060");
        Game.Run("click prize_script player");
        At("user");
        Assert.Equal("Mira|mira@example.com", Input("nameim") + "|" + Input("email"));
    }

    [Fact]
    public void HomeShowsCoinsKeepsSoundChoiceAndLogsOut()
    {
        Add("9100000070");
        LogIn("9100000070");
        Assert.Contains("push: initialized", Runner.Reports);
        Assert.Equal("50|5|P9100000070", Game.Text("coin") + "|" + Game.Text("bonus_coin") + "|" + Game.Text("name_p"));
        Game.Run("click setting show");
        // Turns sound off. The trip through the instruction and first_page scenes then checks that
        // home's settings panel still shows sound off and music on.
        Game.Run("click setting_sound sound_control");
        Game.Run("click instruction button");
        Game.UntilScene("instruction");
        Game.Run("click instruction_close button");
        Game.UntilScene("first_page");
        At("prize_open");
        Game.Run("click setting show");
        Assert.True(Game.Active("off_sound") && !Game.Active("on_sound") && Game.Active("on_music"));
        Game.Run("click menu_script1 log_out");
        Game.UntilScene("login");
        // Logging out deletes the "login" key.
        Assert.False(PlayerPrefs.HasKey("login"));
    }

    /// <summary>
    /// Each case is a "script member" click and the scene it must reach; "notification_history 1"
    /// is one scene name, space included.
    /// </summary>
    [Theory]
    [InlineData("menu_script1 menu_home", "notification_history 1")]
    [InlineData("menu_script1 menu_coinbox", "pkt")]
    [InlineData("menu_script1 menu_offer", "refer&earn")]
    [InlineData("menu_script1 menu_gamehistory", "game_history")]
    [InlineData("menu_script1 help", "help")]
    [InlineData("play_mode tournament", "tournament")]
    public void MenuEntryOpensItsScene(string click, string scene)
    {
        Add("9100000071");
        LogIn("9100000071");
        Game.Run("click " + click);
        Game.UntilScene(scene);
    }

    [Theory]
    [InlineData("0")]
    [InlineData("1")]
    public void AnnouncementShowsTextOrPicture(string picture)
    {
        // The store outlives the test, so the seeded bot_df value is kept and put back in finally.
        string seeded = Game.Server.Store.BotDf;
        string[] f = seeded.Split('|');
        // Field 5 is set to the case's picture flag; field 2 is the announcement text checked
        // below.
        f[5] = picture;
        lock (Game.Server.Store) Game.Server.Store.BotDf = string.Join("|", f);
        try
        {
            Add("9100000072");
            LogIn("9100000072");
            Game.Until(() => Game.Active("pop"));
            Assert.Equal(picture == "1", Game.Active("pic"));
            // With a picture the popup text is empty; otherwise it is field 2.
            Assert.Equal(picture == "1" ? "" : f[2], Game.Text("pop_text"));
        }
        finally { lock (Game.Server.Store) Game.Server.Store.BotDf = seeded; }
    }
}
