<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Punishment_SOLLAZO_Punishment_dataview" %>
