/*
 * Saves and loads game state by binary-serializing DataStorage.current to savedGame.gd under
 * Unity's persistent data path. Load reads the file back and makes the result current, or starts a
 * new DataStorage when no file exists. Loading goes through a binder that admits only the save's
 * own record types, their lists, primitives, strings and DateTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class SaveLoadScript
{
    /// <summary>
    /// Save always sets this to current, while Load sets it only when it reads a file.
    /// </summary>
    public static DataStorage savedGame;

    /// <summary>
    /// Overwrites the whole save file each time; the stream is closed even if writing fails.
    /// </summary>
    public static void Save()
    {
        savedGame = DataStorage.current;
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing save before the new data is written.
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame.gd");
        try
        {
            bf.Serialize(file, savedGame);
        }
        finally
        {
            file.Close();
        }
    }

    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGame.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Each type name in the stream passes through SavedGameBinder before an object of that
            // type is created.
            bf.Binder = new SavedGameBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGame.gd", FileMode.Open);
            try
            {
                savedGame = bf.Deserialize(file) as DataStorage;
                DataStorage.current = savedGame;
            }
            finally
            {
                file.Close();
            }
        }
        else
            DataStorage.current = new DataStorage();
    }

    private sealed class SavedGameBinder : SerializationBinder
    {
        private static readonly HashSet<Type> allowedTypes = new HashSet<Type>
        {
            typeof(DataStorage), typeof(WorldClass), typeof(VehicleClass), typeof(WheelsClass),
            typeof(BonusPartsClass), typeof(LevelClass), typeof(AchievementClass), typeof(RewardClass),
            typeof(BonusLevelClass), typeof(BalloonPositionClass), typeof(RewardType),
            typeof(DateTime), typeof(string),
            typeof(List<WorldClass>), typeof(List<VehicleClass>), typeof(List<WheelsClass>),
            typeof(List<BonusPartsClass>), typeof(List<LevelClass>), typeof(List<AchievementClass>),
            typeof(List<RewardClass>), typeof(List<BonusLevelClass>), typeof(List<int>)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            Type elementType = type;
            // Arrays are reduced to their element type, so bool[] passes as a primitive and the
            // WorldClass[] inside a List<WorldClass> is checked as WorldClass.
            while (elementType != null && elementType.IsArray)
                elementType = elementType.GetElementType();

            // A name that doesn't resolve gives null from Type.GetType and is rejected here.
            // DateTime, string and the RewardType enum aren't primitives, so they must be in the
            // set.
            if (elementType == null || !(elementType.IsPrimitive || allowedTypes.Contains(elementType)))
                throw new SerializationException("Unexpected type in saved game: " + typeName);

            return type;
        }
    }
}
