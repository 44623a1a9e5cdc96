<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Subject_SOLLAZO_Subject_dataview" %>
