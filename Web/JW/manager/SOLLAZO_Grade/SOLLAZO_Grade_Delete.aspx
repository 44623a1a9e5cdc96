<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Grade_SOLLAZO_Grade_Delete" %>
