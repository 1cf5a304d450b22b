// Stands in for the parts of LitJson that src/LitJsonStomt (the Stomt SDK's copy of LitJson) names but does not
// hold: the LitJson package's own JsonWriter, JsonData and IJsonWrapper.
global using JsonWriter = LitJson.JsonWriter;
global using JsonData = LitJson.JsonData;
global using IJsonWrapper = LitJson.IJsonWrapper;
