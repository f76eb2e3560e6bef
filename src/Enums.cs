// Типы миссий, камней, клеток, инструментов, кнопок и уровней

public enum MissionType { Score, red, green, blue, orange, purple, bereza, rainbow, grey, bomb, parts, redBlock, greenBlock, blueBlock, orangeBlock, purpleBlock, berezaBlock, greyBlock, BlockLite, Block, sunDial }

/// <summary>
/// Map drops the first five colours at random. Lines of four or five make bomb, bombrow and
/// bombcol, which never join a line. Map.CreateItem parses a stone's name as a MissionType, so red
/// to purple and bomb count toward missions of the same name.
/// </summary>
public enum ItemType { red, green, blue, orange, purple, bomb, bombrow, bombcol }

/// <summary>
/// A Block square holds no stone; Map turns it Normal when a stone beside it is destroyed.
/// </summary>
public enum SquareType { Normal, Block }

public enum ToolType { pick, hammer, showel, magicwand }

public enum ToolUpdateLevel { lvl0, lvl1, lvl2, lvl3 }

public enum ToolPriorityStoneStatus { stone0, stone1, stone2, stone3, stone4 }

public enum BtnType { shop, store_purchase, buy_moves, buy_charges, buy_gold, buy_stars, quit, play, config, close, plus, config_sound, config_sfx, config_lang }

public enum GameType { balance, openPic, makeItem }

public enum GameLimit { MoveLimit, TimeLimit }

public enum GameState { Playing, Win, GameOver }
