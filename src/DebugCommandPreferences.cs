/*
 * Implements console debug commands that read or change tuning values held in the static
 * Preferences class, and reports each outcome as a DebugCommandDefs.CommandResult. Each handler
 * receives the split command line: element 0 is the command name and the later elements are its
 * arguments. Most handlers follow one shape. They reject a null array, answer a lone "?" with a
 * usage string at Warning level, start from the current preference, replace it with the parsed
 * argument if one is given, store it and echo it at Log level. Parse exceptions are caught and
 * returned as DebugCommandDefs.wrongFormatError. The handlers keep no state of their own; all they
 * touch lives in Preferences, so a change made by one command is seen by later readers, including
 * the reply of aiPresenceCountAboveAvgGarrison.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Every method here has the same string[] to CommandResult signature and works independently of
/// the others, sharing only the Preferences fields.
/// </summary>
public static class DebugCommandPreferences
{
    public static DebugCommandDefs.CommandResult subversionArmyLifePointsRemovedPerStep(string[] parameters)
    {
        // A null array means there is no command to act on. It is turned into an error result
        // before any element is indexed.
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        // parameters[0] holds the command name as typed, so the usage text repeats the name the
        // user entered. The parenthesised argument marks the value as optional.
        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<lifePoints>) ";

        // Help is recognised only when "?" is the sole argument. "cmd ?" returns the usage text,
        // but "cmd ? 3" has three elements, falls through to parsing "?" as a number, and yields
        // wrongFormatError.
        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // Seeding with the current value makes the bare command a query. With no argument, the
        // stored value is written back unchanged and then reported.
        uint value = Preferences.subversionArmyLifePointsRemovedPerStep;

        if (parameters.Length > 1)
        {
            try
            {
                // uint.Parse rejects signs and out-of-range text. "-1" and "4294967296" both throw
                // OverflowException and "abc" throws FormatException. The catch below turns each
                // of these into the same format error and returns before the preference is
                // touched.
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        // This line is reached both after a successful parse and when no argument was given. In
        // the second case it stores the same value it just read.
        Preferences.subversionArmyLifePointsRemovedPerStep = value;

        return new DebugCommandDefs.CommandResult("Army life points removed per subversion is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult subversionAmountStep(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<amount>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This is the same read, parse and store sequence as the life-point command. Because the
        // type is unsigned, a zero step is accepted but a negative one is rejected as a format
        // error.
        uint value = Preferences.subversionAmountStep;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.subversionAmountStep = value;

        // The reply labels the stored step as the cost of one try. Argument 50 gives "Subversion
        // cost is 50 per try".
        return new DebugCommandDefs.CommandResult("Subversion cost is " + value + " per try", LogType.Log);
    }

    public static DebugCommandDefs.CommandResult fortifyAmount(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<amount>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // Reading before parsing means the reply always shows the value now in effect, whether or
        // not an argument changed it.
        uint value = Preferences.fortifyAmount;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.fortifyAmount = value;

        return new DebugCommandDefs.CommandResult("Fortification amount is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult economicHelpLoanStep(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<loan>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        uint value = Preferences.economicHelpLoanStep;

        if (parameters.Length > 1)
        {
            try
            {
                // Only parameters[1] is read, so arguments after the first are ignored: "cmd 10
                // 20" stores 10 without complaint.
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.economicHelpLoanStep = value;

        return new DebugCommandDefs.CommandResult("Loan step for economic help is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult economicHelpMajorLoanEndWar(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<loan>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The command name differs from the field it edits; it reads and writes
        // Preferences.economicHelpAILoanEndWar.
        uint value = Preferences.economicHelpAILoanEndWar;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.economicHelpAILoanEndWar = value;

        return new DebugCommandDefs.CommandResult("Economic help loan for peace with a major is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult roundsCombatMax(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<nbRound>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        int value = Preferences.maxMouvementPerRounds;

        if (parameters.Length > 1)
        {
            try
            {
                // This uses signed int.Parse, so unlike the uint commands, a negative count such
                // as "-2" parses and is stored as given.
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.maxMouvementPerRounds = value;

        return new DebugCommandDefs.CommandResult("Max round per combat is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult economicHelpMinorBuildCountLifePointPerStep(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<lifePoints>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The field is unsigned, so only non-negative whole numbers that fit in 32 bits pass the
        // parse below.
        uint value = Preferences.economicHelpMinorBuildCountLifePointPerStep;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.economicHelpMinorBuildCountLifePointPerStep = value;

        return new DebugCommandDefs.CommandResult("Minor build life points per economic help step is " + value, LogType.Log);
    }

    /// <summary>
    /// The parameters are never examined, so this command works even with a null array and has no
    /// help form.
    /// </summary>
    public static DebugCommandDefs.CommandResult paths(string[] parameters)
    {
        // Each line is a dotted label padded to a fixed width followed by one path, so the values
        // line up when shown in a monospace console.
        StringBuilder stB = new StringBuilder();

        stB.Append("\nGame Data ............... ");
        stB.Append(Preferences.pathToGameData);

        stB.Append("\nGame Default Config Dir . ");
        stB.Append(Preferences.pathToGameDefaultConfigDir);

        stB.Append("\nGame Dir ................ ");
        stB.Append(Preferences.pathToGameDir);

        stB.Append("\nGame Graphics Data ...... ");
        stB.Append(Preferences.pathToGameGraphicsData);

        stB.Append("\nGame Maps Dir ........... ");
        stB.Append(Preferences.pathToGameMapsDir);

        stB.Append("\nGame Save Dir ........... ");
        stB.Append(Preferences.pathToUserSaveDir);

        stB.Append("\nGame Sound Data ......... ");
        stB.Append(Preferences.pathToGameSoundData);

        stB.Append("\nGame Graphics Data ...... ");
        stB.Append(Preferences.pathToGameUserGraphicsData);

        stB.Append("\nGame Rules Dir .......... ");
        stB.Append(Preferences.pathToGameRulesDir);

        stB.Append("\nGame User Dir ........... ");
        stB.Append(Preferences.pathToGameUserDir);

        stB.Append("\nGame User Config Dir .... ");
        stB.Append(Preferences.pathToGameUserConfigDir);

        stB.Append("\nGame User Sound Data .... ");
        stB.Append(Preferences.pathToGameUserSoundData);

        // The short title goes in the first argument and the assembled multi-line list in the
        // third. The log level sits between them.
        return new DebugCommandDefs.CommandResult("Paths : ", LogType.Log, stB.ToString());
    }

    public static DebugCommandDefs.CommandResult gameDifficulty(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        // The usage lists only Easy and Medium because the Difficult level is refused further
        // down.
        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<Easy|Medium>)";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        DifficultyLevel newdiff = Preferences.gameDifficultyLevel;

        if (parameters.Length > 1)
        {
            try
            {
                // Conversion is delegated to LocalTypes.str2DifficultyLevel. Any exception it
                // throws is reported as a format error, and the stored level is left as it was.
                newdiff = LocalTypes.str2DifficultyLevel(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }

            // A successfully parsed Difficult value is still refused, and the method returns
            // before the store, so the previous level stays in effect.
            if (newdiff == DifficultyLevel.Difficult)
                return new DebugCommandDefs.CommandResult("This level is not supported", LogType.Error);

            // Unlike most handlers here, the store happens only inside the argument branch, so a
            // bare query never writes the preference.
            Preferences.gameDifficultyLevel = newdiff;
        }

        return new DebugCommandDefs.CommandResult("Game difficulty is " + newdiff.ToString(), LogType.Log);
    }

    public static DebugCommandDefs.CommandResult combatDice(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        // The usage advertises the range 1 to 20; the actual check is left to
        // LocalTypes.int2DiceType below.
        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value[1 .. 20]>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);

        DiceType value = Preferences.diceTypeForCombat;

        // Only exactly one argument is acted on. "cmd 6 7" skips this block entirely and just
        // reports the current dice type, with no error.
        if (parameters.Length == 2)
        {
            int valueInt;

            try
            {
                // Conversion happens in two stages, text to int and then int to DiceType, each
                // with its own catch. Bad text and a number rejected by int2DiceType therefore
                // both produce the same format error.
                valueInt = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }

            try
            {
                value = LocalTypes.int2DiceType(valueInt);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }

            // The store sits inside the one-argument branch, so the bare command and the ignored
            // extra-argument case both leave the preference untouched.
            Preferences.diceTypeForCombat = value;
        }

        return new DebugCommandDefs.CommandResult("Combat dice value is " + value.ToString(), LogType.Log);
    }

    public static DebugCommandDefs.CommandResult aiProvisionCenterGarrisonMultiplier(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The multiplier is unsigned, so zero is accepted here and negatives fail at the parse.
        uint value = Preferences.aiProvisionCenterGarrisonMultiplier;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.aiProvisionCenterGarrisonMultiplier = value;

        return new DebugCommandDefs.CommandResult("Provision center garrison multiplier is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult aiPresenceCountSameTheater(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The count is signed; "-1" parses and is stored, while text that is not an integer is
        // reported as a format error.
        int value = Preferences.aiPresenceCountSameTheater;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.aiPresenceCountSameTheater = value;

        return new DebugCommandDefs.CommandResult("Presence count in Spy list for 'Same theater' : " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult aiPresenceCountPredilectionTheater(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        // Unlike the others, this command needs a mode word before the optional value. That is why
        // War|Peace sits outside the parentheses in the usage.
        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " <War|Peace> (<value>) ";

        // && binds tighter than ||, so this reads as (one argument equal to "?") or (no argument
        // at all). A bare command name therefore shows help instead of acting as a query.
        if (parameters.Length == 2 && parameters[1].Equals("?") || parameters.Length < 2)
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);

        // Zero is only an initial value. Every path that reaches the parse has already replaced it
        // with one of the two stored counts, or has returned.
        int value = 0;

        // The mode is matched with case-sensitive Equals, so "war" or "PEACE" falls to the else
        // branch and returns the usage text.
        if (parameters[1].Equals("War"))
            value = Preferences.aiPresenceCountPredilectionTheaterWar;
        else if (parameters[1].Equals("Peace"))
            value = Preferences.aiPresenceCountPredilectionTheaterPeace;
        else
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        if (parameters.Length > 2)
        {
            try
            {
                // The value comes from the third element. "cmd Peace 4" stores 4, while "cmd
                // Peace" keeps and reports the stored Peace count.
                value = int.Parse(parameters[2]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        // The mode is tested again to choose which field receives value. The earlier check
        // guarantees that one of the two branches matches.
        if (parameters[1].Equals("War"))
            Preferences.aiPresenceCountPredilectionTheaterWar = value;
        else if (parameters[1].Equals("Peace"))
            Preferences.aiPresenceCountPredilectionTheaterPeace = value;

        // The reply echoes the mode word as typed, so the user can see which of the two counts was
        // read or changed.
        return new DebugCommandDefs.CommandResult("Presence count in Spy list for 'Predilection theater' in " + parameters[1] + " : " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult aiPresenceCountAboveAvgGarrison(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The count is signed; the threshold shown in the reply is read separately from
        // aiGarrisonSpyThreshold.
        int value = Preferences.aiPresenceCountAboveAvgGarrison;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.aiPresenceCountAboveAvgGarrison = value;

        // The message embeds the current aiGarrisonSpyThreshold. With threshold 3 and argument 2
        // it reads "...'Enemy armies x3 superior at average garrison' : 2". Changing the threshold
        // with the command below changes this text.
        return new DebugCommandDefs.CommandResult("Presence count in Spy list for 'Enemy armies x" + Preferences.aiGarrisonSpyThreshold + " superior at average garrison' : " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult aiGarrisonSpyThreshold(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        uint value = Preferences.aiGarrisonSpyThreshold;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        // The stored threshold is also shown in the reply of aiPresenceCountAboveAvgGarrison, so a
        // new value here shows up there on its next run.
        Preferences.aiGarrisonSpyThreshold = value;

        return new DebugCommandDefs.CommandResult("Enemy army garrison threshold for AI spy list : " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult aiDefBasedAttackMultiplier(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The multiplier is unsigned; "0" is stored as zero, while "-3" raises OverflowException
        // and is reported as a format error.
        uint value = Preferences.aiDefBasedAttackMultiplier;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.aiDefBasedAttackMultiplier = value;

        return new DebugCommandDefs.CommandResult("Enemy defense based attack multiplier : " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult aiFortifiedDefBasedAttackMultiplier(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This is the fortified counterpart of the previous multiplier, with the same unsigned
        // parsing and the same bare-query behaviour.
        uint value = Preferences.aiFortifiedDefBasedAttackMultiplier;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.aiFortifiedDefBasedAttackMultiplier = value;

        return new DebugCommandDefs.CommandResult("Enemy fortified defense based attack multiplier : " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult maxMouvementPerRounds(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The field is a signed int; the reply below describes it as the movement limit per turn.
        int value = Preferences.maxMouvementPerRounds;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.maxMouvementPerRounds = value;

        return new DebugCommandDefs.CommandResult("Max mouvements per turn allowed is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult pvAmountWinBattle(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The amount is signed, so a negative gain parses and is stored as given.
        int value = Preferences.pvAmountWinBattle;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.pvAmountWinBattle = value;

        return new DebugCommandDefs.CommandResult("PV won per battle is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult pvAmountLoseBattle(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The amount is signed and is stored exactly as parsed: "-5" becomes -5. The reply only
        // wraps the number in the "PV lost" wording.
        int value = Preferences.pvAmountLoseBattle;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.pvAmountLoseBattle = value;

        return new DebugCommandDefs.CommandResult("PV lost per battle is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult defenseModifierPlain(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // Each defense modifier command writes exactly one region type's field. All of them are
        // signed, so a negative modifier such as "-1" is accepted.
        int value = Preferences.defenseModifierPlain;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.defenseModifierPlain = value;

        return new DebugCommandDefs.CommandResult("Defense modifier for region type Plain is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult defenseModifierForest(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This follows the same pattern as the Plain modifier but edits the Forest field only.
        int value = Preferences.defenseModifierForest;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.defenseModifierForest = value;

        return new DebugCommandDefs.CommandResult("Defense modifier for region type Forest is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult defenseModifierMountain(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This follows the same pattern as the Plain modifier but edits the Mountain field only.
        int value = Preferences.defenseModifierMountain;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.defenseModifierMountain = value;

        return new DebugCommandDefs.CommandResult("Defense modifier for region type Mountain is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult defenseModifierDesert(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This follows the same pattern as the Plain modifier but edits the Desert field only.
        int value = Preferences.defenseModifierDesert;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.defenseModifierDesert = value;

        return new DebugCommandDefs.CommandResult("Defense modifier for region type Desert is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult defenseModifierJungle(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This follows the same pattern as the Plain modifier but edits the Jungle field only.
        int value = Preferences.defenseModifierJungle;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.defenseModifierJungle = value;

        return new DebugCommandDefs.CommandResult("Defense modifier for region type Jungle is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult fortifiedShotsMultiplier(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The multiplier is unsigned; values that do not fit in 32 bits or carry a minus sign fail
        // the parse.
        uint value = Preferences.fortifiedShotsMultiplier;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.fortifiedShotsMultiplier = value;

        return new DebugCommandDefs.CommandResult("Battle shot multiplier for fortified regions is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult supplyCenterShotsMultiplier(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This is the supply-center counterpart of the fortified shot multiplier, parsed and
        // stored the same way.
        uint value = Preferences.supplyCenterShotsMultiplier;

        if (parameters.Length > 1)
        {
            try
            {
                value = uint.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.supplyCenterShotsMultiplier = value;

        return new DebugCommandDefs.CommandResult("Battle shot multiplier for supply center regions is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult enableAI(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        // The usage shows 0 or 1, but the parse accepts any integer, and the sign decides the
        // result below.
        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<0|1>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The bool is turned into 0 or 1, so the int parsing path can be used and a bare query
        // writes the current state back unchanged.
        int value = Preferences.enableAI ? 1 : 0;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        // Any positive number enables the AI: "5" enables it, while "0" and "-1" disable it.
        Preferences.enableAI = value > 0 ? true : false;

        // The reply is derived from the same value test as the store, so it always matches what
        // was just written.
        return new DebugCommandDefs.CommandResult("AI is " + (value > 0 ? "enabled" : "disabled"), LogType.Log);
    }

    public static DebugCommandDefs.CommandResult armyMaxGenerated(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // The limit is signed; the parsed number is stored without any range check in this method.
        int value = Preferences.armyMaxGenerated;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.armyMaxGenerated = value;

        return new DebugCommandDefs.CommandResult("Maximum Army unit generated is " + value, LogType.Log);
    }

    public static DebugCommandDefs.CommandResult navyMaxGenerated(string[] parameters)
    {
        if (parameters == null)
            return new DebugCommandDefs.CommandResult("No command", LogType.Error);

        string helpCmd = DebugCommandDefs.helpMessage + parameters[0] + " (<value>) ";

        if (parameters.Length == 2 && parameters[1].Equals("?"))
            return new DebugCommandDefs.CommandResult(helpCmd, LogType.Warning);


        // This is the navy counterpart of armyMaxGenerated, with signed parsing and the same query
        // behaviour when no argument is given.
        int value = Preferences.navyMaxGenerated;

        if (parameters.Length > 1)
        {
            try
            {
                value = int.Parse(parameters[1]);
            }
            catch
            {
                return new DebugCommandDefs.CommandResult(DebugCommandDefs.wrongFormatError, LogType.Error);
            }
        }

        Preferences.navyMaxGenerated = value;

        return new DebugCommandDefs.CommandResult("Maximum navy unit generated is " + value, LogType.Log);
    }
}
